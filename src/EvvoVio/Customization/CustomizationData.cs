/*
 * Editor-created asset listing every body, hair, face, colour and clothing option. The equip
 * methods turn a chosen clothing asset into its list position and write it into the saved user
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/CustomizationData")]
    public class CustomizationData : ScriptableObject
    {
        [Header("Body")]
        public List<BodyShapeData> bodyShapeDatas;
        public List<HairData> hairDatas;
        public List<FaceData> faceDatas;
        public List<Color> hairColors;
        public List<Color> skinColors;

        [Header("Clothes")]
        public List<FaceWearData> allHeadClothes;

        public List<ClotheData> allBodyClothes;
        public List<ClotheData> allLegsClothes;

        [Header("Misc")] public List<Color> backgroundColor;

        public static void ReceiveItem(ItemType type, int index) 
        {
        }

        public static void ReceiveRandomItem()
        {
        }

        public void EquipBodyItem(ClotheData data)
        {
            // IndexOf gives the asset's position in allBodyClothes, or -1 if the asset is not in
            // that list, and that -1 is saved as is.
            int index = allBodyClothes.IndexOf(data);
            UserState state = UserState.LoadState();
            // The second Clothe argument is fixed per slot: 1 here, 0 for head and 2 for legs.
            state.body = new Clothe(index, 1);
            state.SaveState();
        }

        public void EquipHeadItem(FaceWearData data)
        {
            int index = allHeadClothes.IndexOf(data);
            UserState state = UserState.LoadState();
            state.head = new Clothe(index, 0);
            state.SaveState();
        }

        public void EquipLegItem(ClotheData data)
        {
            int index = allLegsClothes.IndexOf(data);
            UserState state = UserState.LoadState();
            state.legs = new Clothe(index, 2);
            state.SaveState();
        }
    }
}
