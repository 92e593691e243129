/*
 * Popup ids; Configs/PopupsConfig.json pairs each with the Resources path of its prefab.
 * Settings, Barbershop and PlasticSurgery are opened by buttons whose id is set on the scene.
 */
public enum PopupId
{
    StartGame,
    CreateCharacter,
    CreatePartner,
    Barbershop,
    PlasticSurgery,
    Settings,
    AppodealAskForConsent,
    DailyReward,
    HappyBirthday,
    NewsPaper,
    ReceiptSalary,
    ActivityNewLevel,
    ActivityNewLevelRelations,
    SimpleRandomEvent,
    ShopCongratulations,
    NotEnoughMoney,
    NotEnoughEnergy,
    NotEnoughHappiness,
    NotEnoughHealth,
    VisitCasino,
    Casino,
    MiniGameClosed,
    GymStart,
    GymEnd,
    KaraokeStart,
    KaraokeEnd,
    ExchangeTransactionStart,
    ParentalControl
}
