/*
 * Drives the character shop and the gold store through their message boxes, with gold held in the
 * secure "GoldCube" pref. The boxes come from MessageTests.Box, and the world map with its
 * character grid from StageTests.Map. CharacterShop goes through select, buy, upgrade and reload.
 * BuyRules covers the max-level and short-of-gold branches. GoldStore and PurchaseTestScreen first
 * seed the billing inventory with Owned, then check that owned purchases turn into gold, coins and
 * the donation flag.
 */
using UnityEngine;
using Xunit;
using M = MessageTests;
using static PlayerTests;

public class ShopTests : Scene
{
	/// <summary>
	/// Child names of the buy box, space-separated as M.Box takes them.
	/// </summary>
	const string BuyParts = "Button(Buy) Button(Upgrade) Button(Ok) Button(Close) Label(Title) Label(Price) Sprite(Port) Label(CharInfo) Label(lvV) Label(hpV) Label(atkV) Label(moveV) Label(turnV) Label(jumpV) Label(slopeV) Label(gcdistV) Label(bonusV) Label(UpgradePrice)";

	static CharacterPlayerInfo Char(int i, bool have)
	{
		// Upgrade cost, hp and atk all go from 10 to 20 over m_maxLv 2. The other stats stay at 1.
		CharacterPlayerInfo.ParameterFloat up = P(10f, 20f), same = P(1f, 1f);
		return new CharacterPlayerInfo { m_id = "c" + i, m_index = i, m_nameId = "Char" + i, m_have = have, m_prefab = Engine.Prefab("Hero"), m_parameters = new CharacterPlayerInfo.Parameter { m_maxLv = 2, m_hp = up, m_atk = up, m_upgradeCost = up, m_moveSpeed = same, m_turnSpeed = same, m_jumpPower = same, m_slopeAngle = same, m_goldBonus = same, m_itemDistance = same } };
	}

	static int Gold
	{
		get { return Util.SecurePlayerPrefs.GetInt("GoldCube"); }
		set { Util.SecurePlayerPrefs.SetInt("GoldCube", value); }
	}

	// The map's character grid; select, buy (too few gold cubes first), upgrade, level-up steps, saved and loaded.
	[Fact]
	public void CharacterShop()
	{
		GameObject msg = M.Box(typeof(MessageBox), M.MsgParts), buy = M.Box(typeof(BuyMessageBox), BuyParts);
		StageTests.Map(Char(0, true), Char(1, false));
		Gold = 50;
		Run(1);
		Transform grid = Object.FindObjectOfType<UIGrid>().transform;
		Assert.Equal(2, grid.childCount);
		CharacterSelectUI charUI = grid.GetChild(1).GetComponent<CharacterSelectUI>();
		// c1 is not owned yet, so selecting it leaves the current character at 0.
		charUI.OnClickSelect();
		Assert.Equal(0, DataTableCharacterPlayer.CurrentCharacter);
		charUI.SendMessage("OnClick");
		Assert.True(Util.Node.FindChild(buy, "Button(Buy)").activeSelf);
		// For a character not owned, hp is shown as its base~max range.
		Assert.Equal("10~20", M.Text(buy, "Label(hpV)"));
		BuyMessageBox.Instance.OnClickBuyButton();
		Assert.Equal("Not enough gold cubes.", M.Text(msg, "Label(Title)"));
		Gold = 250;
		BuyMessageBox.Instance.OnClickBuyButton();
		// 250 - 150: the buy took 100 gold cubes.
		Assert.Equal(150, Gold);
		Assert.Equal("You got Char1!", M.Text(msg, "Label(Title)"));
		MessageBox.Instance.OnSelectOK();
		// The grid child is fetched again after OK, as the test re-reads it.
		charUI = grid.GetChild(1).GetComponent<CharacterSelectUI>();
		charUI.OnClickSelect();
		Assert.Equal(1, DataTableCharacterPlayer.CurrentCharacter);
		charUI.SendMessage("OnClick");
		Assert.True(Util.Node.FindChild(buy, "Button(Upgrade)").activeSelf);
		BuyMessageBox.Instance.OnClickUpgradeButton();
		// The upgrade at m_level 0 costs 10 + (20 - 10) × 0/2 = 10.
		Assert.Equal(140, Gold);
		string steps = "";
		for (int i = 0; i < 3; i++)
		{
			// The upgrade result comes as three message boxes in a row, each closed with OK to
			// reveal the next.
			steps += M.Text(msg, "Label(Title)") + M.Text(msg, "Label(Message)") + ";";
			MessageBox.Instance.OnSelectOK();
		}
		// LV is shown as m_level + 1. hp and atk go from 10 at level 0 to 15 at level 1 of 2.
		Assert.Equal("Upgrade complete!LV 1 ▶ [FFFF00]2[-];HP increased!10 ▶ [FFFF00]15[-];Attack increased!10 ▶ [FFFF00]15[-];", steps);
		Assert.Equal("LV 2", Util.Node.FindChildComponent<UILabel>(grid.GetChild(1).gameObject, "Label(Level)").text);
		CharacterPlayerInfo c = DataTableCharacterPlayer.GetCharacterPlayerInfo("c1");
		c.m_have = false;
		c.m_level = 0;
		// The in-memory values are cleared first, so passing here shows that ownership and the
		// level were saved and then read back.
		DataTableCharacterPlayer.LoadUserData();
		Assert.True(c.m_have);
		Assert.Equal(1, c.m_level);
	}

	// BuyMessageBox: max level shows OK only; an upgrade without enough gold offers the gold shop.
	[Fact]
	public void BuyRules()
	{
		GameObject msg = M.Box(typeof(MessageBox), M.MsgParts), buy = M.Box(typeof(BuyMessageBox), BuyParts);
		MsgReceiver shop = Make("Button(GoldCube)", typeof(MsgReceiver)).GetComponent<MsgReceiver>();
		CharacterPlayerInfo c = Char(1, true);
		c.m_level = 2;
		// m_level 2 equals m_maxLv, so the box shows the MAX level and hp's max 20 without an
		// arrow.
		BuyMessageBox.Show(c, true);
		Assert.True(Util.Node.FindChild(buy, "Button(Ok)").activeSelf);
		Assert.False(Util.Node.FindChild(buy, "Button(Close)").activeSelf || Util.Node.FindChild(buy, "Button(Upgrade)").activeSelf);
		Assert.Equal("3([0055FF]MAX[-])", M.Text(buy, "Label(lvV)"));
		Assert.Equal("20", M.Text(buy, "Label(hpV)"));
		c.m_level = 1;
		BuyMessageBox.Show(c, true);
		Assert.Equal("15 ▶ 20", M.Text(buy, "Label(hpV)"));
		Assert.Equal("1", M.Text(buy, "Label(moveV)"));
		// The price of the next upgrade at m_level 1: 10 + 10 × 1/2 = 15.
		Assert.Equal("15", M.Text(buy, "Label(UpgradePrice)"));
		Gold = 14;
		// 14 is below 15, so the level stays and the gold-shop question is asked instead.
		BuyMessageBox.Instance.OnClickUpgradeButton();
		Assert.Equal(1, c.m_level);
		Assert.Equal("Go to the gold shop?", M.Text(msg, "Label(Message)"));
		MessageBox.Instance.OnSelectCancel();
		MessageBox.Instance.OnSelectOK();
		// After the cancel and then the OK, the receiver on the Button(GoldCube) object holds "C".
		Assert.Equal("C", shop.got);
	}

	static void Owned(params string[] skus)
	{
		// Resets the donation flag and the inventory before connecting, so that only the listed
		// SKUs count as owned.
		Game.IsDonate = false;
		BillingStore.Inventory = null;
		BillingStore.Connect();
		foreach (string s in skus)
			BillingStore.Inventory.purchases.Add(new GooglePurchaseTemplate { SKU = s, orderId = "o" });
	}

	// Owned gold, coin and donation purchases applied at start; a new purchase ends unpaid.
	[Fact]
	public void GoldStore()
	{
		Owned("gold_100", "item_coin_buy_100", "item_donation");
		// The product's title is what the purchase button shows in its Name child.
		BillingStore.Inventory.products.Add(new GoogleProductTemplate { SKU = "gold_100", title = "Bag", price = "$1" });
		GameObject msg = M.Box(typeof(MessageBox), M.MsgParts), wait = M.Box(typeof(WaitBox), "");
		UILabel coins = Make("Coins", typeof(UILabel), typeof(UICoinLabel)).GetComponent<UILabel>();
		Make("Store", typeof(DataTableGoldStore)).GetComponent<DataTableGoldStore>().m_info = new[] { new GoldStoreItem { m_id = "gold_100", m_amount = 100 } };
		Make("IAP", typeof(ItemPurchase));
		GameObject b = Make("Buy", typeof(UIButton));
		UILabel name = Child(b, "Name", typeof(UILabel)).GetComponent<UILabel>();
		b.AddComponent<UIButtonPurchase>().m_sku = "gold_100";
		Run(1);
		// Each owned SKU is applied once at start. gold_100 adds the 100 listed in the store
		// table, the coin SKU adds 100 coins and the donation SKU sets IsDonate.
		Assert.Equal(100, Gold);
		Assert.Equal(100, Game.Coins);
		Assert.True(Game.IsDonate);
		Assert.Equal("Gold cubes added!+100", M.Text(msg, "Label(Title)") + M.Text(msg, "Label(Message)"));
		MessageBox.Instance.OnSelectOK();
		Assert.Equal("COIN : 100", coins.text);
		Assert.Equal("Bag", name.text);
		b.SendMessage("OnClick");
		// A new purchase ends canceled. The wait box is closed and gold stays at 100.
		Assert.False(wait.activeSelf);
		Assert.Equal("The payment was canceled.", M.Text(msg, "Label(Message)"));
		Assert.Equal(100, Gold);
	}

	// The billing test screen connects on Init, applies owned purchases and shows them.
	[Fact]
	public void PurchaseTestScreen()
	{
		Owned("item_coin_buy_100", "item_donation");
		Make("T", typeof(InAppPurchaseUtilTest));
		GUI.QueueClick("Init");
		Run(2);
		Assert.Equal(100, Game.Coins);
		Assert.True(Game.IsDonate);
		// Index 1 of the drawn texts is the owned-purchase entry. Clicking its text opens an
		// Android message titled with its SKU.
		string s = GUI.DrawnTexts[1];
		Assert.Contains("SKU: item_donation", s);
		GUI.QueueClick(s);
		Run(1);
		Assert.Equal("item_donation", AndroidMessage.Last.title);
	}
}
