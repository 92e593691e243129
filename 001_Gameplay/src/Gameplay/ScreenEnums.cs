/*
 * Screen ids and the page ids of each screen; a page id's value is the PageId of that page
 * (e.g. ScreenShopPageId.Transport is the shop's transport page, 1).
 */
namespace Gameplay
{
    public enum ScreenId
    {
        happinessAndHealth,
        relations,
        activities,
        shop,
        work,
        map,
        achivements
    }

    public enum ScreenPanelState
    {
        Unavailable,
        Available,
        Completed
    }

    public enum ScreenPageId
    {
        Map
    }

    public enum ScreenHappinessAndHealthPageId
    {
        Happiness,
        Health
    }

    public enum ScreenActivitiesPageId
    {
        Politics,
        ShowBusiness,
        StartUp
    }

    public enum ScreenShopPageId
    {
        Clothes,
        Transport,
        House,
        Pet
    }

    public enum ScreenWorkPageId
    {
        fastWork,
        Politics,
        ShowBusiness,
        StartUp
    }
}
