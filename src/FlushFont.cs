/*
 * Clears the assigned font's glyph information and marks every UI Text dirty so that each one
 * rebuilds its vertices and UVs.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlushFont : MonoBehaviour {

	public Font fontResource;

	public void ClearDynamicFont()
	{
		if(fontResource != null)
		{
			fontResource.characterInfo = null;
			// FindObjectsOfTypeAll also returns inactive objects, not only active ones.
			Object[] textComponents = Resources.FindObjectsOfTypeAll( typeof( Text ) ); // get all UI.Text

			foreach( Text textComponent in textComponents )
			{
				// mark uiText to recalculate vertices and uv.
				textComponent.SetAllDirty();
			}
			Debug.Log("Flushed Font");
		}
		else
		{
			Debug.LogWarning("Flush Font has no fontResource assigned!");
		}
	}
}
