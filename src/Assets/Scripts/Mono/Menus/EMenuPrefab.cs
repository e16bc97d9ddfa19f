/*
 * Forty implicit values numbered 0 to 39, from MenuSkeleton through MiniCardLabel. Count follows
 * the last entry and so equals 40, which can size an array indexed by these values.
 */
namespace Assets.Scripts.Mono.Menus
{
	public enum EMenuPrefab
	{
		MenuSkeleton,
		PromptTextPopup,
		EULAPopUp,
		NewsFeedPopup,
		SeasonRankPopup,
		ClassSelectorColumn,
		ShopColumn,
		SettingSelectorColumn,
		DeckBuilderColumn,
		CardCollectionClassSelectorColumn,
		FilterSelectorColumn,
		LockerRoomClassSelectorColumn,
		WardrobeBody,
		ShopCardPackBody,
		ShopCostumeBody,
		ShopGameCurrencyBody,
		SettingsBody,
		CreditBody,
		SocialNetworkBody,
		NotificationBody,
		MiniCardCollectionOverviewBody,
		CardCollectionOverviewBody,
		DeckInformationBody,
		WipBody,
		OverviewBody,
		MatchHistoryBody,
		AchievementsBody,
		MainMenuScreen,
		VersusScreen,
		DailyQuestScreen,
		LoginModule,
		MigrationModule,
		BoosterOpeningModule,
		CardZoomModule,
		RewardMenuModule,
		ProgressionViewerModule,
		TutorialMenuTextBoxSmall,
		TutorialMenuTextBox,
		MiniCard,
		MiniCardLabel,
		/// <summary>
		/// Count must stay last, so new entries go before it, and each insertion shifts every later
		/// value by one.
		/// </summary>
		Count
	}
}
