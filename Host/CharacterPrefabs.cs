// The character prefabs (World/Characters/<Sex>[Creation]): a CharacterLoader with face, hair and
// face-decor parts as many as the look dictionaries count, and a suit for every clothes good.
using System.Collections.Generic;
using System.Linq;
using Character;
using Common.Utils;
using GameSettings;
using UnityEngine;
using UserData;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Each sex gets two builders over the same hierarchy from Character, keyed for Male as
        /// "World/Characters/Male" and "World/Characters/MaleCreation"; the world one differs only
        /// in having _autoRefreshClothes set to true on its loader.
        /// </summary>
        private static void RegisterCharacters()
        {
            foreach (var sex in new[] { Sex.Male, Sex.Female })
            {
                // the world's character wears what is equipped; the creation previews don't
                Builders["World/Characters/" + sex] = holder => Build.Set(Character(holder, sex).GetComponent<CharacterLoader>(), "_autoRefreshClothes", true).gameObject;
                Builders["World/Characters/" + sex + "Creation"] = holder => Character(holder, sex);
            }
        }

        /// <summary>
        /// The root is named from the sex, as in "FemaleCharacter", and the CharacterLoader on it
        /// is filled field by field through Build.Set and Build.Get, by field name.
        /// </summary>
        private static GameObject Character(GameObject holder, Sex sex)
        {
            var root = Root(holder, sex + "Character");
            var loader = Build.Add<CharacterLoader>(root);
            Build.Set(loader, "_sex", sex);
            // The look dictionary is used only for its counts, so each sex gets as many face, hair
            // and face-decor parts as its own dictionary reports.
            AbstactLookDictionary look = sex == Sex.Male ? new MaleLookDictionary() : (AbstactLookDictionary)new FemaleLookDictionary();
            // Build.Get returns the loader's existing _skin, _hair and _faceDecor references, and
            // Parts casts each to Component, so those fields must already hold components.
            Parts<CharacterSkinAndFacePart>(Build.Get(loader, "_skin"), "Face", look.FaceCount);
            Parts<BaseCharacterColoredPart>(Build.Get(loader, "_hair"), "Hair", look.HairCount);
            Parts<BaseCharacterColoredPart>(Build.Get(loader, "_faceDecor"), "FaceDecor", look.FaceDecorCount);

            // The suits follow the order of the goods in the settings file, one per clothes good,
            // and each suit's object is named by the good's id under root.
            var clothes = FileManager.LoadFromResources<ShopGoodsSettings>("Settings/ShopGoods.json").Goods
                .Where(a => a.GoodsType == ShopGoodsType.Clothes).Select(a => a.Id);
            var suits = new List<CharacterSuit>();
            foreach (var id in clothes)
                suits.Add(Build.Set(new CharacterSuit(), "_suit", Build.Go(id, root, false)));
            Build.Set(loader, "_clothes", suits);
            return root;
        }

        /// <summary>
        /// Builds count parts, each wrapping a child of the customization's object named name plus
        /// its index (count 3 gives Face0, Face1, Face2), then stores the list in _parts; a count
        /// of zero stores an empty list.
        /// </summary>
        private static void Parts<T>(object customization, string name, int count) where T : BaseCharacterColoredPart, new()
        {
            var owner = ((Component)customization).gameObject;
            var parts = new List<T>();
            for (var i = 0; i < count; i++)
                parts.Add(Build.Set(new T(), "_gameObjecte", Build.Go(name + i, owner, false)));
            Build.Set(customization, "_parts", parts);
        }
    }
}
