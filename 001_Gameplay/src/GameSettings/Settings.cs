/*
 * Builds one object holding every gameplay configuration, each deserialized from a JSON resource
 * through FileManager.LoadFromResources. The private constructor runs the Load methods in a fixed
 * order, so every property is set before the instance is handed out. Each property is assigned
 * only inside this class, so the values stay fixed after construction. Three list types are used:
 * LockOnActivityActionsList, LockOnAgeActionsList and UserActivityActionsList. Each JSON file maps
 * to one of them, and several properties share a type but read different files.
 */
using Common.Obsolete;
using Gameplay;

namespace GameSettings
{
    public class Settings
    {
        /// <summary>
        /// Private, so instances can only be created from inside this class. Each Load call below
        /// fills one or more properties before the constructor returns.
        /// </summary>
        private Settings()
        {
			LoadWalletSettings();
			LoadWorkSettings();
			LoadActionsSettings();
            LoadShopGoodsSettings();
            LoadAchivementsSettings();
			LoadRandomEventsSettings();
			LoadMiniGamesSettings();
        }

		public WalletSettings WalletSettings { get; private set; }
		public WorksSettings WorksSettings { get; private set; }
		/// <summary>
		/// Read in LoadWorkSettings from the Actions folder, not in LoadActionsSettings.
		/// </summary>
		public LockOnActivityActionsList FastWorkActionsList { get; private set; }
		/// <summary>
		/// Happiness and health lists share the LockOnAgeActionsList type but come from separate
		/// files.
		/// </summary>
		public LockOnAgeActionsList HappinessActionsList { get; private set; }
		public LockOnAgeActionsList HealthActionsList { get; private set; }
		/// <summary>
		/// The four activity lists below share one type. Each comes from its own file under
		/// Settings/Actions.
		/// </summary>
		public UserActivityActionsList RelationsUserActivityActionsList { get; private set; }
		public UserActivityActionsList PoliticsUserActivityActionsList { get; private set; }
		public UserActivityActionsList ShowBusinessUserActivityActionsList { get; private set; }
		public UserActivityActionsList StartUpUserActivityActionsList { get; private set; }
		public ShopGoodsSettings ShopGoodsSettings { get; private set; }
        public AchivementsSettings AchivementsSettings { get; private set; }
		public RandomEventsSettings RandomEventsSettings { get; private set; }
		public MiniGamesSettings MiniGamesSettings { get; private set; }

		/// <summary>
		/// The path is relative to the resources root given to FileManager. The result type must
		/// match the JSON shape of that file.
		/// </summary>
		private void LoadWalletSettings()
		{
			WalletSettings = FileManager.LoadFromResources<WalletSettings>(@"Settings/WalletSettings.json");
		}

		/// <summary>
		/// Loads the fast-work action list before the works list. Neither call reads the other's
		/// result.
		/// </summary>
		private void LoadWorkSettings()
		{
			FastWorkActionsList = FileManager.LoadFromResources<LockOnActivityActionsList>(@"Settings/Actions/FastWorkActions.json");
			WorksSettings = FileManager.LoadFromResources<WorksSettings>(@"Settings/WorkSettings.json");
		}

		/// <summary>
		/// Fills six properties from six action files. Happiness and health use age-locked lists,
		/// and the rest use user-activity lists.
		/// </summary>
		private void LoadActionsSettings()
		{
			HappinessActionsList = FileManager.LoadFromResources<LockOnAgeActionsList>(@"Settings/Actions/HappinessActions.json");
			HealthActionsList = FileManager.LoadFromResources<LockOnAgeActionsList>(@"Settings/Actions/HealthActions.json");
			RelationsUserActivityActionsList = FileManager.LoadFromResources<UserActivityActionsList>(@"Settings/Actions/RelationsActions.json");
			PoliticsUserActivityActionsList = FileManager.LoadFromResources<UserActivityActionsList>(@"Settings/Actions/PoliticsActions.json");
			ShowBusinessUserActivityActionsList = FileManager.LoadFromResources<UserActivityActionsList>(@"Settings/Actions/ShowBusinessActions.json");
			StartUpUserActivityActionsList = FileManager.LoadFromResources<UserActivityActionsList>(@"Settings/Actions/StartUpActions.json");
			StartUpUserActivityActionsList = FileManager.LoadFromResources<UserActivityActionsList>(@"Settings/Actions/StartUpActions.json");
		}

		/// <summary>
		/// The shop goods file is deserialized into ShopGoodsSettings, whose constructor wraps the
		/// goods list as read-only.
		/// </summary>
		private void LoadShopGoodsSettings()
		{
			ShopGoodsSettings = FileManager.LoadFromResources<ShopGoodsSettings>(@"Settings/ShopGoods.json");
		}

		private void LoadAchivementsSettings()
		{
			AchivementsSettings = FileManager.LoadFromResources<AchivementsSettings>(@"Settings/Achivements.json");
		}

		/// <summary>
		/// Fills RandomEventsSettings, whose RandomEvent entries carry their currency change
		/// ranges.
		/// </summary>
		private void LoadRandomEventsSettings()
		{
			RandomEventsSettings = FileManager.LoadFromResources<RandomEventsSettings>(@"Settings/RandomEvents.json");
		}

		private void LoadMiniGamesSettings()
		{
			MiniGamesSettings = FileManager.LoadFromResources<MiniGamesSettings>(@"Settings/MiniGamesSettings.json");
		}
	}
}
