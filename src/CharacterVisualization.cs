using System.Collections.Generic;
using EvvoVio.Customization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a character from layered images: body, hair and face, and over them the equipped
/// clothes. The indexes of Character and Clothe point into the lists of CustomizationData.
/// </summary>
public class CharacterVisualization : MonoBehaviour
{
    [SerializeField] private CustomizationData data;

    [Header("Body")]
    [SerializeField] private Image body;
    [SerializeField] private Image hair;
    [SerializeField] private Image face;

    [Header("Clothes")]
    [SerializeField] private Image headClothe;
    [SerializeField] private Image torsoClothe;
    [SerializeField] private Image legsClothe;

    /// <summary>
    /// The character alone, without clothes, as a message's sender is shown.
    /// </summary>
    public void ShowSimpleCharacter(Character character)
    {
        ShowBody(character);

        headClothe.gameObject.SetActive(false);
        torsoClothe.gameObject.SetActive(false);
        legsClothe.gameObject.SetActive(false);
    }

    /// <summary>
    /// The user's character wearing the equipped head, body and legs items. An item whose index is
    /// not in its list (an unknown item is saved as -1) is left off.
    /// </summary>
    public void Show(UserState state)
    {
        Character character = state.character;
        ShowBody(character);

        if (IsInList(state.head, data.allHeadClothes))
        {
            FaceWearData head = data.allHeadClothes[state.head.index];
            headClothe.sprite = head.faceWear.Count > 0 ? head.faceWear[0] : null;
            headClothe.color = head.faceWearColor;
            headClothe.gameObject.SetActive(true);
        }
        else
        {
            headClothe.gameObject.SetActive(false);
        }

        ShowClothe(torsoClothe, state.body, data.allBodyClothes, character.sex);
        ShowClothe(legsClothe, state.legs, data.allLegsClothes, character.sex);
    }

    /// <summary>
    /// Body shape by sex tinted with the skin colour, hair by sex and body shape tinted with the
    /// hair colour, and the face.
    /// </summary>
    private void ShowBody(Character character)
    {
        body.sprite = data.bodyShapeDatas[character.bodyShape].bodyShape[character.sex];
        body.color = data.skinColors[character.bodyColor];

        hair.sprite = data.hairDatas[character.hair].GetHair(character.sex, character.bodyShape);
        hair.color = data.hairColors[character.hairColor];

        face.sprite = data.faceDatas[character.face].face;
    }

    private void ShowClothe(Image image, Clothe clothe, List<ClotheData> list, int sex)
    {
        if (!IsInList(clothe, list))
        {
            image.gameObject.SetActive(false);
            return;
        }

        ClotheData item = list[clothe.index];
        image.sprite = item.clothe[sex];
        image.color = item.clotheColor;
        image.gameObject.SetActive(true);
    }

    private bool IsInList<T>(Clothe clothe, List<T> list)
    {
        return clothe != null && clothe.index >= 0 && clothe.index < list.Count;
    }
}
