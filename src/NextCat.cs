/*
 * Chooses, shows and spawns the next falling cat. Start fills the icon, shape and colour tables
 * and picks the first preview. Each GetNextCat call instantiates the previewed shape with the
 * previewed colour, then picks the next one. The number of colours in play grows with tower
 * height, and every fifteenth cat is the sticky colour 0. The chosen colour index is mirrored to
 * GameManager.nextColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextCat : MonoBehaviour {

    public Sprite BeanCatIcon, LoafCatIcon, SphereCatIcon, TallCatIcon, TorusCatIcon;
    public GameObject BeanCat, LoafCat, SphereCat, TallCat, TorusCat, tutImage;

    public Material GreenOutline, RedOutline, PurpOutline, BlueOutline, CyanOutline, StickyOutline;

    private Image nextCatIcon;
    private Sprite[] catIcons;
    private GameObject[] catShapes;
    public Color[] catColors;

    private int numberOfColors = 2, numberOfShapes, nextCatShape, nextCatColor, catCounter = 5;
    private float lastHeight, heightInc = 1f; 

    void Start () {
        catIcons = new[] { BeanCatIcon, LoafCatIcon, SphereCatIcon, TallCatIcon, TorusCatIcon };
        catShapes = new[] { BeanCat, LoafCat, SphereCat, TallCat, TorusCat };

        // Index i here, in MaterialFromNextCat and in Unlockables.CatMaterials.Values all refer to
        // the same colour; index 0 is the sticky cat.
        catColors = new Color[] { new Color32(1,1,1,255), ColorFromOutline(CyanOutline), ColorFromOutline(PurpOutline), 
            ColorFromOutline(RedOutline), ColorFromOutline(BlueOutline), ColorFromOutline(GreenOutline) };

        nextCatIcon = transform.GetComponent<Image>();
        numberOfShapes = catShapes.Length;

        nextCatShape = Random.Range(0, numberOfShapes);
        // Random.Range with ints excludes the upper bound, so with numberOfColors 2 the first cat
        // is always colour 1.
        nextCatColor = Random.Range(1, numberOfColors);

        nextCatIcon.sprite = catIcons[nextCatShape];
        nextCatIcon.color = catColors[nextCatColor];
        GameManager.Instance.nextColor = nextCatColor;
    }

    public GameObject GetNextCat(Vector3 position, Quaternion rotation){
        // catCounter starts at 5, so the first sticky preview comes after ten drops; after that
        // the counter wraps from 15 to 0 and reaches 15 again every fifteen cats.
        catCounter = (catCounter >= 15) ? 0 : catCounter;
        catCounter++;

        GameObject cat = Instantiate(catShapes[nextCatShape], position, rotation);
        // Adds the prefab's own rotation on top of the rotation passed in.
        cat.transform.Rotate(catShapes[nextCatShape].transform.rotation.eulerAngles);
        
        var textures = Unlockables.CatMaterials.Values[nextCatColor];
        Material outline = textures[Random.Range(0, textures.Count)];
        Renderer render = cat.GetComponent<Renderer>();
        render.materials = new Material[] { outline, MaterialFromNextCat(nextCatColor) };

        RigidBodyCombine rbComp = cat.GetComponent<RigidBodyCombine>();
        // Sticky cats get colorTag -1 and count toward the round's sticky total.
        rbComp.colorTag = (nextCatColor == 0) ? -1 : nextCatColor;
        
        if(nextCatColor == 0){
            ParticleSystem rainbow = cat.GetComponent<ParticleSystem>();
            rainbow.Play();
            GameManager.Instance.roundData.AddStickyCat(1);
        }

        nextCatShape = Random.Range(0, numberOfShapes);                                                         //Rng all round
        nextCatColor = Random.Range(1, numberOfColors);     //Rng colors

        // When a new colour unlocks on the same call, the forced new colour below replaces the
        // sticky one.
        nextCatColor = (catCounter == 15) ? 0 : nextCatColor;

        // Thresholds grow: with lastHeight 0 and heightInc 1, colours unlock past heights 1, 3, 6
        // and 10, taking numberOfColors from 2 up to the table size of 6.
        if (numberOfColors < catColors.Length &&
            GameManager.Instance.roundData.totalHeight > lastHeight + heightInc)
        {
            lastHeight += heightInc;
            heightInc++;
            numberOfColors++;
            nextCatColor = numberOfColors - 1;

            // The third colour appearing during tutorial stage 4 shows the last tutorial image and
            // saves stage 5.
            if (numberOfColors == 3 &&
                GameManager.Instance.gameplayData.tutorialIsDone == 4)
            {
                tutImage.SetActive(true);
                GameManager.Instance.gameplayData.tutorialIsDone = 5; //End tutorial.
                PlayerPrefs.SetInt("tutorialIsDone", 5);
            }
        }

        nextCatIcon.sprite = catIcons[nextCatShape];
        nextCatIcon.color = catColors[nextCatColor];
        GameManager.Instance.nextColor = nextCatColor;

        // Any drop moves the tutorial to at least stage 4, and that stage is saved to PlayerPrefs.
        if(GameManager.Instance.gameplayData.tutorialIsDone < 4)
        {
            GameManager.Instance.gameplayData.tutorialIsDone = 4; //first cat is dropped.
            PlayerPrefs.SetInt("tutorialIsDone", 4);
        }
        
        return cat;
    }

    public Color ColorFromOutline(Material mat) {
        return mat.GetColor("_Color");
    }

    /// <summary>
    /// An index outside 0..5 falls back to StickyOutline.
    /// </summary>
    Material MaterialFromNextCat(int i) { //just to have a description for each material
        Material mat = StickyOutline;
        switch (i) {
            case 0:
                mat = StickyOutline;
                break;
            case 1:
                mat = CyanOutline;
                break;
            case 2:
                mat = PurpOutline;
                break;
            case 3:
                mat = RedOutline;
                break;
            case 4:
                mat = BlueOutline;
                break;
            case 5:
                mat = GreenOutline;
                break;
        }
        return mat;
    }
}
