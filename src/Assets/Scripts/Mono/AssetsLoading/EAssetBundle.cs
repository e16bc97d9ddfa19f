/*
 * Names with explicit numbers from 0 to 43, where Count is 44, one past the last entry. Count
 * therefore equals the number of entries before it and can size an array indexed by these values.
 */
namespace Assets.Scripts.Mono.AssetsLoading
{
	public enum EAssetBundle
	{
		fxcommon = 0,
		fx = 1,
		shaders = 2,
		player = 3,
		loading = 4,
		characterscommon = 5,
		missions = 6,
		genspritesheet01 = 7,
		genspritesheet02 = 8,
		genspritesheet03 = 9,
		genspritesheet04 = 10,
		genspritesheet05 = 11,
		genspritesheet06 = 12,
		characters = 13,
		ninja = 14,
		knight = 15,
		hunter = 16,
		wizard = 17,
		scientist = 18,
		peon = 19,
		genericanims = 20,
		muythaianims = 21,
		ninjaanims = 22,
		knightanims = 23,
		hunteranims = 24,
		wizardanims = 25,
		scientistanims = 26,
		soldieranims = 27,
		hud = 28,
		arena = 29,
		statue = 30,
		jungle = 31,
		legacy = 32,
		colosseum = 33,
		menuprefabs = 34,
		menucharacters = 35,
		introduction = 36,
		cards = 37,
		cardsgeneric = 38,
		cardsninja = 39,
		cardshunter = 40,
		cardsknight = 41,
		cardswizard = 42,
		cardsscientist = 43,
		/// <summary>
		/// A new entry takes 44 and Count moves to 45, or Count stops matching the entry count.
		/// </summary>
		Count = 44
	}
}
