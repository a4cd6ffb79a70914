/*
 * Runs the skin shop carousel from the Skins XML. Each node gives a skin index in attribute 0 and
 * a price in attribute 2. Unlocks, the selection and the diamond balance live in PlayerPrefs. Two
 * buttons take turns: the upper one is on screen while the lower one slides in with the next skin,
 * then the references swap.
 */
using System;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class SkinScript : MonoBehaviour
{
    public Button UpperSkinButton;
    public Button LowerSkinButton;
    public Text SkinInfo, DiamondCounter;
    public Sprite[] Skins;
    public Sprite LockedSkin;
    private int _selectedSkin;
    private float _distance;
    private XmlDocument _skinsXML;

    void Start()
    {
        TextAsset skins = (TextAsset)Resources.Load("Skins");
        _skinsXML = new XmlDocument();
        _skinsXML.LoadXml(skins.text);

        // The slide distance is a quarter of the screen width, e.g. 200 on an 800-pixel screen.
        _distance = Screen.width/4f;
        // _selectedSkin starts at 0, so the label reads Selected only when skin 0 is the saved
        // choice.
        if (PlayerPrefs.GetInt("SelectedSkin") == 0)
        {
            SkinInfo.text = "Selected";
        }
        DiamondCounter.text = PlayerPrefs.GetInt("Diamonds").ToString();
    }

    public void ChangeSkin(int direction)
    {
        var skinNodes = _skinsXML.DocumentElement.ChildNodes;
        // The change is ignored while either button is still sliding or when the step would leave
        // the range 0 to 11.
        if (!LowerSkinButton.GetComponent<MoveButtonScript>().Move && !UpperSkinButton.GetComponent<MoveButtonScript>().Move && (_selectedSkin + direction >= 0) && _selectedSkin + direction <= 11)
        {
            _selectedSkin += direction;
                if (PlayerPrefs.GetInt("Skin " + _selectedSkin) == 0)
                {
                    SkinInfo.text = "Price: " + skinNodes[_selectedSkin].Attributes[2].Value;
                    LowerSkinButton.image.sprite = LockedSkin;
                }
                else
                {
                    if (PlayerPrefs.GetInt("SelectedSkin") == Convert.ToInt16(skinNodes[_selectedSkin].Attributes[0].Value))
                    {
                        SkinInfo.text = "Selected";
                    }
                    else
                    {
                        SkinInfo.text = "Select";
                    }
                    LowerSkinButton.image.sprite = Skins[Convert.ToInt16(skinNodes[_selectedSkin].Attributes[0].Value)];
                }

                // With direction 1 and distance 200, the incoming button slides from (200, 0) to
                // the centre while the outgoing one leaves to (-200, 0).
                LowerSkinButton.GetComponent<MoveButtonScript>().MoveButton(new Vector2(_distance * direction, 0), new Vector2(0, 0));
                UpperSkinButton.GetComponent<MoveButtonScript>().MoveButton(new Vector2(0, 0), new Vector2(_distance * -direction, 0));
                Button temp = UpperSkinButton;
                UpperSkinButton = LowerSkinButton;
                LowerSkinButton = temp;
        }
    }

    public void SelectSkin()
    {
        var skinNodes = _skinsXML.DocumentElement.ChildNodes;
        // A locked skin is bought only if its price fits the balance; the price is deducted and
        // the skin unlocked and selected. With too few diamonds nothing changes. An unlocked skin
        // is simply selected.
        if (PlayerPrefs.GetInt("Skin " + _selectedSkin) == 0)
        {
            if (Convert.ToInt16(skinNodes[_selectedSkin].Attributes[2].Value) <= PlayerPrefs.GetInt("Diamonds"))
            {
                PlayerPrefs.SetInt("Diamonds", PlayerPrefs.GetInt("Diamonds") - Convert.ToInt16(skinNodes[_selectedSkin].Attributes[2].Value));
                PlayerPrefs.SetInt("Skin " + _selectedSkin, 1);
                UpperSkinButton.image.sprite = Skins[_selectedSkin];
                PlayerPrefs.SetInt("SelectedSkin", Convert.ToInt16(skinNodes[_selectedSkin].Attributes[0].Value));
                SkinInfo.text = "Selected";
            }
        }
        else
        {
                PlayerPrefs.SetInt("SelectedSkin", Convert.ToInt16(skinNodes[_selectedSkin].Attributes[0].Value));
                SkinInfo.text = "Selected";
        }
        DiamondCounter.text = PlayerPrefs.GetInt("Diamonds").ToString();
    }
}
