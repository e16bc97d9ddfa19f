/*
 * Looks up localized text. The first Get decodes the whole file Resources/Localization/<language>
 * with BestHTTP's Json into a dictionary, and later calls reuse it. Each StringID is looked up by
 * its enum name. The other methods choose a StringID from an enum value, either by a switch or by
 * building the name and parsing it, then go through Get.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.DataHolders;
using BestHTTP.JSON;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    /// <summary>
    /// Localized texts, read on first use from the current language's file under
    /// Resources/Localization.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Shared by all calls and never reloaded once decoded.
        /// </summary>
        private static Dictionary<string, object> _texts;

        /// <summary>
        /// English is the one language shipped.
        /// </summary>
        public static Language CurrentLanguage
        {
            // This enum name is also the resource file name that Get loads.
            get { return Language.EnglishMaster; }
        }

        public static string Get(StringID id)
        {
            if (_texts == null)
            {
                _texts = (Dictionary<string, object>)Json.Decode(Resources.Load<TextAsset>("Localization/" + CurrentLanguage).text);
            }
            // The indexer throws KeyNotFoundException when the file lacks the id, and the cast
            // throws if the value is not a string.
            return (string)_texts[id.ToString()];
        }

        public static string GetFormat(StringID id, params object[] args)
        {
            // The localized text is the format string, so its {0}, {1} placeholders receive the
            // arguments in order.
            return string.Format(Get(id), args);
        }

        /// <summary>
        /// Every message receives the version as {0} and the region as {1}. Any status not listed
        /// falls to the no-connection message.
        /// </summary>
        public static string GetMetadataRequestStatusLocErrorMessage(MetadataRequestStatus status, string version, string region)
        {
            StringID id;
            switch (status)
            {
                case MetadataRequestStatus.NO_DATA:
                    id = StringID.ERROR_MSG_NO_METADATA_RECEIVED;
                    break;
                case MetadataRequestStatus.BAD_DATA:
                    id = StringID.ERROR_MSG_CORRUPTED_METADATA;
                    break;
                case MetadataRequestStatus.INVALID_REGION:
                    id = StringID.ERROR_MSG_WRONG_REGION;
                    break;
                case MetadataRequestStatus.UNKNOWN_VERSION:
                    id = StringID.ERROR_MSG_WRONG_GAME_VERSION_AND_REGION;
                    break;
                case MetadataRequestStatus.UNSUITABLE_BUILD_ENV:
                    id = StringID.ERROR_MSG_BAD_ENVIRONMENT;
                    break;
                case MetadataRequestStatus.FARM_NOT_FOUND:
                    id = StringID.ERROR_MSG_NO_SERVER_FARM;
                    break;
                default:
                    id = StringID.ERROR_MSG_NO_MASTER_SERVER_CONNECTION;
                    break;
            }
            return GetFormat(id, version, region);
        }

        /// <summary>
        /// The class texts are named after the classes, but for Mecha (Meca) and Fighter (Muaithai).
        /// </summary>
        public static string GetCharacterClassLocalizedName(CharacterClassType characterClass)
        {
            switch (characterClass)
            {
                case CharacterClassType.Mecha:
                    return Get(StringID.CHARACTER_CLASS_Meca);
                case CharacterClassType.Fighter:
                    return Get(StringID.CHARACTER_CLASS_Muaithai);
                default:
                    // For any other class the key is CHARACTER_CLASS_ followed by the enum name,
                    // and Enum.Parse throws ArgumentException when no such StringID exists.
                    return Get((StringID)Enum.Parse(typeof(StringID), "CHARACTER_CLASS_" + characterClass));
            }
        }

        public static string GetCardRarityName(CardRarity rarity)
        {
            // The rarity name is upper-cased, so a value named Rare would give CARD_RARITY_RARE.
            return Get((StringID)Enum.Parse(typeof(StringID), "CARD_RARITY_" + rarity.ToString().ToUpperInvariant()));
        }
    }
}
