/*
 * Tests for the shop, its cells and data lookups, the selectable GameObject screen and the generic
 * component pool. Shop tests share one ShopData holding two Skin items and one Gear item, each
 * with prices 0, 10 and 20. The pool test walks one pool through initializing, handing out,
 * growing to its cap, forced recycling, hiding, rebuilding and destroying in order, stepping a
 * frame where destruction is deferred.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopAndPoolsTests : EngineTest
{
	/// <summary>
	/// An int list, used to hand the GameObject screen a list of the wrong element type.
	/// </summary>
	public class Numbers : SelectableList<int>
	{
	}

	static ShopItem Item(string name, string type)
	{
		// The next level costs the price one index above the current level, so at level 0 a
		// purchase costs 10. Levels run 0 to 2 with values 1, 2 and 3.
		return new ShopItem { Name = name, Type = type, Prices = new[] { 0, 10, 20 }, Values = new[] { 1f, 2f, 3f } };
	}

	static ShopData Data()
	{
		return Engine.Load<ShopData>(d => d.ShopItems = new List<ShopItem> { Item("Hat", "Skin"), Item("Boots", "Gear"), Item("Cap", "Skin") });
	}

	static ShopItemCell Cell(ShopItemCell cell, ShopData data)
	{
		cell.NameText = cell.gameObject.AddComponent<Text>();
		// The button text sits on its own object, apart from the cell.
		cell.ButtonText = new GameObject().AddComponent<Text>();
		cell.Button = cell.gameObject.AddComponent<Button>();
		cell.Data = data;
		return cell;
	}

	[Fact]
	public void ShopMakesACellForEachItemOfItsTypeAndShowsTheMoney()
	{
		var data = Data();
		var cellPrefab = Cell(Prefab("Cell").AddComponent<ShopItemCell>(), data);
		var container = new GameObject();
		var stale = new GameObject();
		stale.transform.SetParent(container.transform);
		Shop Shop(string type) => Make<Shop>(s =>
		{
			s.CellPrefab = cellPrefab; s.Data = data; s.MoneyText = s.gameObject.AddComponent<Text>(); s.CategoryText = new GameObject().AddComponent<Text>();
			s.CellsContainer = container.transform; s.Type = type;
		});
		var shop = Shop("Skin");
		data.Money = 15;
		Engine.Step(0.1f);
		Assert.Equal(new[] { "Skin", "15" }, new[] { shop.CategoryText.text, shop.MoneyText.text });
		// Building the cells clears whatever was already in the container.
		Assert.False(stale);
		// Only items of the shop's type get cells, in list order.
		Assert.Equal(new[] { "Hat", "Cap" }, container.GetComponentsInChildren<ShopItemCell>().Select(c => c.NameText.text));
		Shop("");
		Engine.Step(0.1f);
		// An empty type matches all three items, and the earlier cells are gone by the end of the
		// step.
		Assert.Equal(3, container.transform.childCount);
	}

	[Fact]
	public void ShopItemCellBuysTheNextLevelWhileTheMoneyCoversIt()
	{
		var data = Data();
		var cell = Cell(new GameObject().AddComponent<ShopItemCell>(), data);
		var item = Item("Hat", "Skin");
		data.Money = 25;
		cell.Init(item);
		Assert.Equal(("Hat", "10", true), (cell.NameText.text, cell.ButtonText.text, cell.Button.interactable));
		cell.OnPressed();
		// Buying takes 25 - 10 = 15. The next price of 20 is then more than the 15 left, so the
		// button is disabled.
		Assert.Equal((1, 15, "20", false), (item.Level, data.Money, cell.ButtonText.text, cell.Button.interactable));
		Assert.Equal((2f, 3f, 2, true), (item.Value, item.NextValue, item.MaxLevel, item.IsOwned));
		data.Money = 20;
		// Init must be called again to recheck affordability once Money changes.
		cell.Init(item);
		Assert.True(cell.Button.interactable);
		cell.OnPressed();
		Assert.Equal((0, "Max Level", false), (data.Money, cell.ButtonText.text, cell.Button.interactable));
		item.Reset();
		// A ShopItem with no prices counts as already at its last level.
		Assert.True(!item.IsOwned && new ShopItem().IsLastLevel);
	}

	[Fact]
	public void GetShopItemMatchesBothFiltersAndPicksAtRandomAmongSeveral()
	{
		var data = Data();
		Assert.Equal("Boots", data.GetShopItem("Boots").Name);
		Assert.Equal("Cap", data.GetShopItem("Cap", "Skin").Name);
		// With two Skin items, missing one of them in 40 random draws has a probability of only 2
		// × 0.5^40.
		var picked = Enumerable.Range(0, 40).Select(i => data.GetShopItem(type: "Skin").Name).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { "Cap", "Hat" }, picked);
	}

	[Fact]
	public void SelectableScreenMakesLabelledCellsThatSelectTheirItem()
	{
		var list = Engine.Load<SelectableGameObjectList>(l => SetField(l, "List", new List<GameObject> { new GameObject("A"), new GameObject("B") }));
		var container = new GameObject();
		var cell = Make<SelectableGameObjectButton>(c => { c.Text = c.gameObject.AddComponent<Text>(); c.OnSelected = Event(); });
		var selected = Heard(cell.OnSelected);
		// With PrefabIsInstance set, the cell itself shows the first item and just one clone is
		// made for the second. Labels count from 1.
		var screen = Make<SelectableGameObjectScreen>(s => { s.CellPrefab = cell; s.Container = container.transform; s.List = list; s.PrefabIsInstance = true; });
		Engine.Step(0.1f);
		var clone = container.GetComponentsInChildren<SelectableGameObjectButton>().Single();
		Assert.Equal(new[] { "1", "2" }, new[] { cell.Text.text, clone.Text.text });
		clone.OnPressed();
		Assert.Equal(("B", 1), (list.Selected.name, selected.Count));
		screen.List = Engine.Load<Numbers>(null);
		Make<SelectableGameObjectScreen>(s => s.List = screen.List);
		// A screen given the int list logs a null reference naming the GameObject type.
		Assert.Contains("Null reference in LayoutList of type: UnityEngine.GameObject", Logged(() => Engine.Step(0.1f)));
	}

	[Fact]
	public void ComponentPoolHandsOutGrowsRecyclesAndRebuilds()
	{
		var pool = Engine.Load<ComponentPool<Transform>>(p => { p.PrefabComponent = Prefab("Thing").transform; p.InitialAmount = 2; p.MaxAmount = 3; });
		pool.Initialize();
		// The two initial instances are parented under an object named after the component type
		// and start inactive.
		Assert.Equal("Pooled Transform", pool[1].parent.name);
		Assert.False(pool[0].gameObject.activeSelf || pool[1].gameObject.activeSelf);
		var first = pool.TryProduce(new Vector3(1, 0, 0), Quaternion.identity);
		// The first inactive instance is handed out, activated and placed at the given position.
		Assert.Equal((pool[0], true, new Vector3(1, 0, 0)), (first, first.gameObject.activeSelf, first.position));
		pool.TryProduce();
		pool.TryProduce();
		Assert.Equal(3, pool.Count);
		// The pool grows by one to MaxAmount 3, and once all are in use it returns null.
		Assert.Null(pool.TryProduce());
		pool.ForceRecycle = true;
		// ForceRecycle hands back active instances oldest first.
		Assert.Equal(new[] { pool[0], pool[1] }, new[] { pool.TryProduce(), pool.TryProduce() });
		pool.HideAll();
		Assert.False(pool[0].gameObject.activeSelf || pool[2].gameObject.activeSelf);
		var container = new GameObject().transform;
		pool.Initialize(container);
		Engine.Step(0);
		// Initializing with a container rebuilds the pool there, and the old instances are
		// destroyed after the frame.
		Assert.True(!first && pool[0].parent == container);
		pool.DestroyAll();
		Engine.Step(0);
		Assert.Equal((0, 0), (pool.Count, container.childCount));
	}
}
