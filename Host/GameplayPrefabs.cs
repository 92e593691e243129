// Prefabs the Gameplay scene loads by resource path: action, work and achievement panels, shop goods,
// the world's houses, transports and pets; plus the small helpers the Gameplay builders share.
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using Kit = Host.GameplayKit;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Child names for each house's transport waypoints, kept in this order in the list handed
        /// to GameplayHouse; each id added here means one more empty child and one more waypoint.
        /// </summary>
        private static readonly string[] GameplayTransportIds = { "T1", "T2", "T3", "T4", "T5", "T6", "TP1", "TP2", "TP3" };

        /// <summary>
        /// Fills Builders, keyed by exact resource path, and PrefixBuilders, matched by the start
        /// of the path; every builder takes the holder object and returns the prefab's root object.
        /// </summary>
        private static void RegisterGameplay()
        {
            Builders["Panels/Actions/LockOnAgeActionPanel"] = holder => GameplayActionPanel<LockOnAgeActionPanel>(holder);
            Builders["Panels/Actions/FastWorkActionPanel"] = holder => GameplayActionPanel<FastWorkActionPanel>(holder);
            // The progress view gets the ProgressElement prefab through Get as its _prefab, so
            // that path has to be buildable too; the energy cost label sits under the price
            // object.
            Builders["Panels/Actions/ProgressiveActionPanel"] = holder =>
            {
                var root = Root(holder, "ProgressiveActionPanel");
                var view = Kit.ChildPart<ActionPanelProgressView>(root, "progressView", "_prefab", Get("Panels/Actions/ProgressElement"));
                var price = Build.Go("price", root);
                return Kit.Named(Kit.Part<ProgressiveActionPanel>(root, "_progressView", view, "_priceObj", price,
                    "_energyCostLabel", PopupKit.Label(price, "energyCost", "")));
            };
            Builders["Panels/Actions/ProgressElement"] = holder => Build.Add<ActionPanelProgressViewElement>(Root(holder, "ProgressElement")).gameObject;
            Builders["Panels/Actions/RequirementActionPanel"] = holder => Kit.Named(Build.Add<RequirementActionPanel>(Root(holder, "RequirementActionPanel")));
            // A positive change gets a green label, a negative one a red label.
            Builders["Panels/ClickActionEffect"] = holder => Kit.Part<ClickActionEffect>(Root(holder, "ClickActionEffect"),
                "_positiveLabelColor", Color.green, "_negativeLabelColor", Color.red).gameObject;
            // Achievement and work panels, like the action ones, get GameplayPanelName, so each
            // instance is renamed to its id when it starts.
            Builders["Panels/AchivementPanel"] = holder => Kit.Named(Build.Add<AchivementPanel>(Root(holder, "AchivementPanel")));
            Builders["Panels/WorkPagePanel"] = holder => Kit.Named(Build.Add<WorkPagePanel>(Root(holder, "WorkPagePanel")));

            // One prefix covers all shop goods: a path under ShopGoods/Clothes/ builds a
            // ShopClothesPagePanel, and any other, e.g. ShopGoods/House/x, builds a
            // ShopGoodsPagePanel; both roots are named ShopGood.
            PrefixBuilders.Add(("ShopGoods/", (path, holder) => path.StartsWith("ShopGoods/Clothes/")
                ? Build.Add<ShopClothesPagePanel>(Root(holder, "ShopGood")).gameObject
                : Build.Add<ShopGoodsPagePanel>(Root(holder, "ShopGood")).gameObject));
            // Every house is built alike, whatever follows the prefix: nine empty waypoint
            // children from T1 to TP3, plus a trolley made inactive.
            PrefixBuilders.Add(("World/Houses/", (path, holder) =>
            {
                var root = Root(holder, "House");
                var transports = new List<Transform>();
                foreach (var id in GameplayTransportIds)
                    transports.Add(Build.Go(id, root).transform);
                Kit.Part<GameplayHouse>(root, "_transportWps", transports, "_trolley", Build.Go("trolley", root, false));
                return root;
            }));
            // Transports and pets are bare roots, and the rest of their path is not read either.
            PrefixBuilders.Add(("World/Transports/", (path, holder) => Root(holder, "Transport")));
            PrefixBuilders.Add(("World/Pets/", (path, holder) => Root(holder, "Pet")));
        }

        // A panel with an action button: the tutorial finds its button as availableState/buttonDo.
        private static GameObject GameplayActionPanel<T>(GameObject holder) where T : AbstractSimpleActionPanel
        {
            // The root takes the panel type's name, e.g. LockOnAgeActionPanel.
            var root = Root(holder, typeof(T).Name);
            var available = Build.Go("availableState", root);
            var button = Build.Go("buttonDo", available);
            // The unavailable state starts active for each panel type except FastWorkActionPanel,
            // whose unavailable state starts hidden.
            var unavailable = Build.Go("unavailableState", root, typeof(T) != typeof(FastWorkActionPanel));
            // The energy cost label lives on the button, and the requirement label on the
            // unavailable state.
            return Kit.Named(Kit.Part<T>(root, "_availableRoot", available, "_buttonTransform", button.transform,
                "_energyCostLabel", PopupKit.Label(button, "energyCost", ""), "_unavailableRoot", unavailable,
                "_requirementLabel", PopupKit.Label(unavailable, "requirement", "")));
        }
    }

    internal static class GameplayKit
    {
        // T on go with the given serialized values (pairs of field name and value); the rest filled as a saved prefab would be.
        public static T Part<T>(GameObject go, params object[] fields) where T : Component => (T)Part(go, typeof(T), fields);

        /// <summary>
        /// Reuses a component of that type already on go, or else adds one, then writes each
        /// name/value pair in turn; fields must have an even count, with a field name at each even
        /// index and its value right after, e.g. ("_label", label).
        /// </summary>
        public static Component Part(GameObject go, System.Type type, params object[] fields)
        {
            var component = go.GetComponent(type) ?? go.AddComponent(type);
            for (var i = 0; i < fields.Length; i += 2)
                Build.Set(component, (string)fields[i], fields[i + 1]);
            return Build.Add(go, type);
        }

        /// <summary>
        /// Makes a new child called name under parent and puts T on it with the given field pairs.
        /// </summary>
        public static T ChildPart<T>(GameObject parent, string name, params object[] fields) where T : Component => Part<T>(Build.Go(name, parent), fields);

        // Lets the player tap a list panel by what it shows (its action, work or achievement id).
        public static GameObject Named(Component panel) => panel.gameObject.AddComponent<GameplayPanelName>().gameObject;
    }

    // Names an instantiated list panel after its action, work or achievement id once it is filled.
    public class GameplayPanelName : MonoBehaviour
    {
        private void Start()
        {
            // Checked in order: an action panel's id wins, then a work panel's settings id, then
            // the achievement id as text; in the shown builders Named is only put on those three
            // panel kinds.
            var action = GetComponent<AbstractActionPanel>();
            var work = GetComponent<WorkPagePanel>();
            name = action != null ? action.AbstractAction.Id : work != null ? work.WorkSettings.Id : GetComponent<AchivementPanel>().AchivementId.ToString();
        }
    }
}
