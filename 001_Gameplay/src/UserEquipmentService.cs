/*
 * Holds which clothes, transport, house, pet and partner clothes are equipped, reading and writing
 * them on the saved user. Purchases reported by the wallet service are equipped at once.
 * Non-clothing goods arrive through the goods event, and clothes through the clothes event with
 * its partner flag. Every change saves the user and raises the event for that slot. Initialize
 * subscribes to the wallet, and Dispose removes the same handlers.
 */
using System;
using System.Linq;
using Zenject;

public class UserEquipmentService : IDisposable, IInitializable
{
    public event Action OnClothesChanged = () => { };
    public event Action OnTransportChanged = () => { };
    public event Action OnHouseChanged = () => { };
    public event Action OnPetChanged = () => { };
    public event Action OnPartnerClothesChanged = () => { };

    [Inject] private readonly UserData.User _user;
    [Inject] private readonly GameSettings.Settings _settings;
    [Inject] private readonly UserData.UserWalletService _userWalletService;

    public string ClothesId => _user.UserEquipment.ClothesId;
    public string TransportId => _user.UserEquipment.TransportId;
    public string HouseId => _user.UserEquipment.HouseId;
    public string PetId => _user.UserEquipment.PetId;
    public string PartnerClothesId => _user.UserEquipment.PartnerClothesId;

    public void Initialize()
    {
        _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        _userWalletService.OnClothesPurchased += ClothesPurchasedHandler;
    }

    public void Dispose()
    {
        _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        _userWalletService.OnClothesPurchased -= ClothesPurchasedHandler;
    }

    private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
    {
        // Clothes are skipped here because the clothes event, which carries the partner flag,
        // equips them.
        if (shopGoodsType == ShopGoodsType.Clothes) return;
        Equip(shopGoodsType, id);
    }

    private void ClothesPurchasedHandler(string id, bool isPartner)
    {
        if (isPartner)
        {
            EquipPartnerClothes(id);
            return;
        } 
        EquipClothes(id);
    }

    /// <summary>
    /// An id matching any one of the four player slots counts as equipped. Partner clothes are not
    /// checked here; IsPartnerEquiped covers them.
    /// </summary>
    public bool IsEquiped(string id)
    {
        return string.Equals(ClothesId, id)
               || string.Equals(TransportId, id)
               || string.Equals(HouseId, id)
               || string.Equals(PetId, id);
    }

    public bool IsPartnerEquiped(string id)
    {
        return string.Equals(PartnerClothesId, id);
    }

    public void Equip(ShopGoodsType shopGoodsType, string id)
    {
        // An id not listed in the shop settings under this goods type is ignored without error.
        // Only a listed id of an unhandled type reaches the exception.
        var isExist = _settings.ShopGoodsSettings.Goods.Any(a => a.GoodsType == shopGoodsType && a.Id == id);
        if (!isExist)
            return;
        
        switch (shopGoodsType)
        {
            case ShopGoodsType.Clothes:
                EquipClothes(id);
                break;
            case ShopGoodsType.Transport:
                EquipTransport(id);
                break;
            case ShopGoodsType.House:
                EquipHouse(id);
                break;
            case ShopGoodsType.Pet:
                EquipPet(id);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(shopGoodsType), shopGoodsType, null);
        }
    }

    /// <summary>
    /// Writes the slot, saves, then notifies. It is reached from Equip after its settings check,
    /// and straight from the clothes purchase handler.
    /// </summary>
    private void EquipClothes(string id)
    {
        _user.UserEquipment.ClothesId = id;
        _user.Save();
        OnClothesChanged();
    }

    /// <summary>
    /// Partner clothes must be listed as Clothes goods in the shop settings, otherwise the call
    /// does nothing.
    /// </summary>
    public void EquipPartnerClothes(string id)
    {
        var isExist = _settings.ShopGoodsSettings.Goods.Any(a => a.GoodsType == ShopGoodsType.Clothes && a.Id == id);
        if (!isExist)
            return;
        
        _user.UserEquipment.PartnerClothesId = id;
        _user.Save();
        OnPartnerClothesChanged();
    }

    private void EquipTransport(string id)
    {
        _user.UserEquipment.TransportId = id;
        _user.Save();
        OnTransportChanged();
    }

    private void EquipHouse(string id)
    {
        _user.UserEquipment.HouseId = id;
        _user.Save();
        OnHouseChanged();
    }

    private void EquipPet(string id)
    {
        _user.UserEquipment.PetId = id;
        _user.Save();
        OnPetChanged();
    }
}
