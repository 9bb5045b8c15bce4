/*
 * Attaches the gift and sign-in panel controllers and the Shop and Prop roots to objects that
 * MainScene already holds, then fills each controller's fields with children made through
 * SceneKit. Each button is bound to a target object and a method name, so a handler named here
 * must exist on a component of that target. Several parts vary by payment channel: SpriteChange,
 * NeedMoney, StringChange and NumChange each pair a default with a list of per-PayID overrides.
 * Build reads scene.Systems, the roots, Player and NoClick directly, so these must already exist
 * when it runs.
 */
using UnityEngine;

/// <summary>
/// The shops and the system panels: the gift and sign-in panels under SystemModel, the Shop root
/// (skills and trails) and the Prop root (props, clover packs, coins), with their channel variants.
/// </summary>
public class ShopScenes
{
    public static void Build(MainScene scene)
    {
        GameObject buttonM = scene.ButtonM;

        // Index 0 of systemTrans is used as the gift panel and index 1 as the sign-in panel, so
        // the order of that array decides which panel is which.
        GameObject gift = scene.Systems.systemTrans[0].gameObject;
        GiftModel giftModel = gift.AddComponent<GiftModel>();
        // The arguments are the shield, slower and smaller counts, the clover count, a channel,
        // and the prop count shown on that channel. For example, GiftL shows 10 of each prop and
        // 100 clover by default, and 8 of each prop on PayID.Other.
        giftModel.GiftNTrans = GiftView("GiftN", gift.transform, "1", "2", "2", "0", PayID.E, "0").transform;
        giftModel.GiftSTrans = GiftView("GiftS", gift.transform, "6", "6", "6", "0", PayID.AppStore, "7").transform;
        giftModel.GiftLTrans = GiftView("GiftL", gift.transform, "10", "10", "10", "100", PayID.Other, "8").transform;
        // The OK button sends HandleBtnOK to the gift object. Its SpriteChange shows "gift_buy"
        // unless the channel is Other, which shows "gift_buy_other".
        SpriteChange price = SceneKit.Button("Bt_OK", gift.transform, gift, "HandleBtnOK").gameObject.AddComponent<SpriteChange>();
        price.defaultStr = "gift_buy";
        price.pay2Items = new Pay2Sprite[] { new Pay2Sprite { pay = PayID.Other, spriteStr = "gift_buy_other" } };
        SceneKit.Button("Bt_NO", gift.transform, gift, "HandleBtnNO");

        GameObject sign = scene.Systems.systemTrans[1].gameObject;
        // The sign panel starts at zero scale, so it is invisible while its object stays active.
        // Its SignComponent is added disabled.
        sign.transform.localScale = Vector3.zero;
        sign.AddComponent<WebTime>();
        SignModel signModel = sign.AddComponent<SignModel>();
        signModel.mSignStyle = SignStyle.Short;
        SignComponent signComponent = sign.AddComponent<SignComponent>();
        signComponent.enabled = false;
        scene.Systems.Sign = signComponent;
        signComponent.Btn_OK = SceneKit.Button("Bt_OK", sign.transform, sign, "HandleBtnOK");
        signComponent.Btn_NO = SceneKit.Button("Bt_NO", sign.transform, sign, "HandleBtnNO");
        // There is one SignItemModel per day, SignCount of them, stored in day order. Each day's
        // coin reward is (i + 1) * 100, so day 1 gives 100 and day 3 gives 300.
        signComponent.SignItems = new SignItemModel[SignModel.SignCount];
        for (int i = 0; i < SignModel.SignCount; i++) {
            SignItemModel day = SceneKit.Obj("Day" + (i + 1), sign.transform).AddComponent<SignItemModel>();
            day.BG = day.gameObject.AddComponent<tk2dSprite>();
            tk2dSprite signed = SceneKit.Sprite("Signed", day.transform, "sign_done");
            // The "sign_done" mark starts inactive, and ItemDec1 refers to it.
            day.ItemDec1 = SceneKit.Off(signed.gameObject).transform;
            day.CoinText = SceneKit.Text("Coin", day.transform, "");
            day.CoinNum = (i + 1) * 100;
            signComponent.SignItems[i] = day;
        }
        // The reward popup starts inactive. Its OK button is given no target and no handler here.
        GameObject reward = SceneKit.Off(SceneKit.Obj("Reward", sign.transform));
        ItemRewardComponent itemReward = reward.AddComponent<ItemRewardComponent>();
        itemReward.CoinNum = SceneKit.Text("Coin", reward.transform, "");
        itemReward.BtnOK = SceneKit.Button("Bt_OK", reward.transform, null, null);
        signComponent.mItemReward = itemReward;

        GameObject shopRoot = scene.Root(SceneCtrl.SceneName.Shop);
        ShopCtrl shop = shopRoot.AddComponent<ShopCtrl>();
        shop.shop = SceneKit.Obj("shop", shopRoot.transform);
        // The tab buttons send ShowSkill and ShowTrail to the shop root. The sprite on each button
        // is kept in Tag1 and Tag2, and each button gets its own "title" child.
        shop.Tag1 = SceneKit.Button("Tag1", shop.shop.transform, shopRoot, "ShowSkill").GetComponent<tk2dSprite>();
        shop.Tag2 = SceneKit.Button("Tag2", shop.shop.transform, shopRoot, "ShowTrail").GetComponent<tk2dSprite>();
        shop.tag1title = SceneKit.Obj("title", shop.Tag1.transform);
        shop.tag2title = SceneKit.Obj("title", shop.Tag2.transform);
        SceneKit.Button("Bt_close", shop.shop.transform, shopRoot, "Bt_close");
        shop.skill = SceneKit.Obj("skill", shop.shop.transform);
        SkillDate skills = shop.skill.AddComponent<SkillDate>();
        string[] skillNames = { "turn", "stay", "crash", "power" };
        skills.equipped = new GameObject[skillNames.Length];
        // There are four skills, and equipped is indexed like skillNames. Only "turn" at index 0
        // gets no NeedMoney; the others cost 4 on PayID.Other.
        for (int i = 0; i < skillNames.Length; i++) {
            tk2dUIItem bt = SceneKit.Button(skillNames[i], shop.skill.transform, shop.skill, "SkillClick");
            skills.equipped[i] = SceneKit.Off(SceneKit.Sprite("equipped", bt.transform, "equipped").gameObject);
            if (i > 0) {
                bt.gameObject.AddComponent<NeedMoney>().pay2Moneys = new Pay2Money[] { new Pay2Money { pay = PayID.Other, money = 4 } };
            }
        }
        skills.choose = SceneKit.Sprite("choose", shop.skill.transform).gameObject;
        shop.trail = SceneKit.Obj("trail", shop.shop.transform);
        TrailDate trails = shop.trail.AddComponent<TrailDate>();
        trails.price = new GameObject[5];
        for (int i = 0; i < 5; i++) {
            // Names join 0 or 10 + i, formatted as two digits, with "Trail" and i: i = 0 gives
            // "00Trail0" and i = 3 gives "13Trail3". Each button carries a price text of "3".
            tk2dUIItem bt = SceneKit.Button((i == 0 ? 0 : 10 + i).ToString("00") + "Trail" + i, shop.trail.transform, shop.trail, "TrailClick");
            trails.price[i] = SceneKit.Text("price", bt.transform, "3").gameObject;
        }
        trails.chooseclick = SceneKit.Sprite("chooseclick", shop.trail.transform).gameObject;

        GameObject propRoot = scene.Root(SceneCtrl.SceneName.Prop);
        End_Prop prop = propRoot.AddComponent<End_Prop>();
        prop.Player = scene.Player;
        prop.NoClick = scene.NoClick;
        prop.Tag1 = SceneKit.Button("Tag1", propRoot.transform, propRoot, "ShowProp").GetComponent<tk2dSprite>();
        prop.Tag2 = SceneKit.Button("Tag2", propRoot.transform, propRoot, "ShowCoin").GetComponent<tk2dSprite>();
        prop.Tag3 = SceneKit.Button("Tag3", propRoot.transform, propRoot, "ShowShop").GetComponent<tk2dSprite>();
        prop.tag1title = SceneKit.Obj("title", prop.Tag1.transform);
        prop.tag2title = SceneKit.Obj("title", prop.Tag2.transform);
        prop.tag3title = SceneKit.Obj("title", prop.Tag3.transform);
        SceneKit.Button("Bt_close", propRoot.transform, propRoot, "Bt_close");
        prop.prop = SceneKit.Obj("prop", propRoot.transform);
        // props, counts and checks are parallel arrays, and index i ties together a button name, a
        // ShowNum kind and a CheckProp kind, so their order must match. These buttons send PropBuy
        // to propRoot, not to the prop child.
        string[] props = { "smaller", "slower", "shield" };
        ShowNum.Show[] counts = { ShowNum.Show.Smaller, ShowNum.Show.Slower, ShowNum.Show.Shield };
        CheckProp.Prop[] checks = { CheckProp.Prop.Smaller, CheckProp.Prop.Slower, CheckProp.Prop.Shield };
        prop.equppied = new GameObject[3];
        prop.NumT = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            tk2dUIItem bt = SceneKit.Button(props[i], prop.prop.transform, propRoot, "PropBuy");
            bt.gameObject.AddComponent<CheckProp>().mProp = checks[i];
            prop.equppied[i] = SceneKit.Off(SceneKit.Sprite("equipped", bt.transform, "equipped").gameObject);
            prop.NumT[i] = SceneKit.Text("Num", bt.transform, "").gameObject;
            prop.NumT[i].AddComponent<ShowNum>().s = counts[i];
        }
        prop.shop = SceneKit.Obj("shop", propRoot.transform);
        // clovers and prices are paired by index. For i = 2 the button is named "2Buy68" and costs
        // 50 on PayID.Other.
        int[] clovers = { 6, 30, 68, 128 };
        int[] prices = { 6, 25, 50, 88 };
        for (int i = 0; i < 4; i++) {
            tk2dUIItem bt = SceneKit.Button(i + "Buy" + clovers[i], prop.shop.transform, propRoot, "ShopBuy");
            bt.gameObject.AddComponent<NeedMoney>().pay2Moneys = new Pay2Money[] { new Pay2Money { pay = PayID.Other, money = prices[i] } };
            // The last pack, 128 clovers for 88, is kept as CloverBuy3, and its StringChange
            // renames it "3Buy100" on PayID.MM.
            if (i == 3) {
                prop.CloverBuy3 = bt.gameObject;
                StringChange name = bt.gameObject.AddComponent<StringChange>();
                name.defaultStr = bt.name;
                name.pay2Strs = new Pay2Str[] { new Pay2Str { pay = PayID.MM, nameStr = "3Buy100" } };
            }
        }
        prop.coin = SceneKit.Obj("coin", propRoot.transform);
        // Every coin button sends CoinBuy, so its amount exists only in its name, such as
        // "Buy5300".
        foreach (int coins in new int[] { 1000, 5300, 10600, 22000 }) {
            SceneKit.Button("Buy" + coins, prop.coin.transform, propRoot, "CoinBuy");
        }
        // The Coin and Clover totals are shown at the Prop root through ShowNum.
        SceneKit.Text("Coin", propRoot.transform, "").gameObject.AddComponent<ShowNum>().s = ShowNum.Show.Coin;
        SceneKit.Text("Clover", propRoot.transform, "").gameObject.AddComponent<ShowNum>().s = ShowNum.Show.Clover;
    }

    /// <summary>
    /// One gift's view: the counts of shield, slower, smaller and clover that it holds; the prop counts
    /// differ on one channel.
    /// </summary>
    private static GameObject GiftView(string name, Transform parent, string shield, string slower, string smaller, string clover, PayID pay, string props)
    {
        // The gift view starts inactive.
        GameObject view = SceneKit.Off(SceneKit.Obj(name, parent));
        string[] items = { "Shield", "Slower", "Smaller" };
        string[] counts = { shield, slower, smaller };
        for (int i = 0; i < items.Length; i++) {
            NumChange num = SceneKit.Text(items[i], view.transform, "").gameObject.AddComponent<NumChange>();
            num.defaultStr = counts[i];
            // All three prop texts share one override: on the channel given by pay each shows
            // props, and otherwise each shows its own count. The clover text has no channel
            // override.
            num.pay2Nums = new Pay2Num[] { new Pay2Num { pay = pay, numStr = props } };
        }
        SceneKit.Text("Clover", view.transform, clover);
        return view;
    }
}
