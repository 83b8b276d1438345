/*
 * Shows remaining lives and plays a short pulse on the number whenever the count changes. For half
 * a second, the x and y scale targets flip between 1 and 2.5 every 0.15 s, with y offset by 0.1 s
 * so the axes pulse out of step. After that the scale eases back to 1, the text turns black and
 * the effect stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lives : MonoBehaviour
{
	Text livesText;
	Image infinitySymbol;
	float timeX;
	float timeY;
	float lerp;
	int lives;

	/// <summary>
	/// -1 marks that no pulse is running.
	/// </summary>
	float lifeLost = -1;
	float minSize = 1f;
	float maxSize = 2.5f;
	Vector2 targetScale;

	void Start ()
	{
		livesText = GetComponent<Text>();
		lives = GameManager.Instance.roundData.lives;
	}

	void Update ()
	{
		if (lives != GameManager.Instance.roundData.lives)
		{
			lives = GameManager.Instance.roundData.lives;
			livesText.text = lives.ToString();
			// The pulse restarts on any change of the count, up or down.
			lifeLost = Time.time;

			timeX = lifeLost;
			timeY = lifeLost + 0.1f;

		}

		if (lifeLost != -1)
		{
			float time = Time.time - lifeLost;
			// Time.time does not change within a frame, so this holds exactly on the frame the
			// change was detected: the text turns white and the scale grows.
			if(time == 0)
			{
				livesText.color = Color.white;

				targetScale.x = maxSize;
				targetScale.y = maxSize;
				lerp = 0;
			}
			else if(time > 0.5f)
			{
				// The effect ends only once the scale is within 0.01 of 1 on both axes.
				if(((Vector2)transform.localScale - Vector2.one).magnitude < 0.01f)
				{
					livesText.color = Color.black;
					lifeLost = -1;
					lerp = 0;
				}
				else
				{
					targetScale.x = 1;
					targetScale.y = 1;
				}
			}
			else
			{
				float lifeTimeX = Time.time - timeX;
				float lifeTimeY = Time.time - timeY;
				if(lifeTimeX >= .15f)
				{
					if(targetScale.x == maxSize)
					{
						targetScale.x = minSize;
					}
					else
					{
						targetScale.x = maxSize;
					}
					timeX = Time.time;
				}

				if(lifeTimeY >= .15f)
				{
					if(targetScale.y == maxSize)
					{
						targetScale.y = minSize;
					}
					else
					{
						targetScale.y = maxSize;
					}
					timeY = Time.time;
				}


			}
			// lerp grows by 0.02 each frame and eases from the current scale, so the motion speeds
			// up the longer it runs. After 50 frames lerp reaches 1 and the scale jumps straight
			// to the target.
			lerp += .02f;
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, lerp);
		}
	}
}
