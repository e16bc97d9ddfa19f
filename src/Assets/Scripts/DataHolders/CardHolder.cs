/*
 * Holds the card data. FindCard returns the first card with the given Id, or null. Name builds the
 * key CARD_<Id>_NAME, for example CARD_7_NAME, and reads its localized text. Enum.Parse throws if
 * no StringID has that name.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;

namespace Assets.Scripts.DataHolders
{
    public class CardsDatabase
    {
        public List<CardHolder> Cards;

        public CardHolder FindCard(int cardId)
        {
            return Cards.Find(card => card.Id == cardId);
        }
    }

    public class CardHolder
    {
        public int Id;
        public CharacterClassType Class;

        public string Name
        {
            get { return Strings.Get((StringID)Enum.Parse(typeof(StringID), "CARD_" + Id + "_NAME")); }
        }
    }
}
