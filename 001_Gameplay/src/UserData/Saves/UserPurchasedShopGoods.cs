/*
 * Stores one purchased shop item by goods type and id. Both are set only in the constructor or by
 * deserialization.
 */
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserPurchasedShopGoods
    {
        [JsonProperty] public ShopGoodsType GoodsType { get; private set; }
        [JsonProperty] public string Id { get; private set; }

        public UserPurchasedShopGoods(ShopGoodsType goodsType, string id)
        {
            GoodsType = goodsType;
            Id = id;
        }
    }
}
