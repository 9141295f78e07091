/*
 * Tests small helpers, each with direct inputs and expected outputs. They cover a ring buffer, a
 * live read-only dictionary view, serializable dictionaries that insert defaults on lookup, array
 * growth and removal, string and path formatting, MD5 digests, debug line drawing, and the store
 * back ends' ids and feature flags. Warnings are checked through the inherited logs list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syvovio.Crypto;
using TordeRel;
using TordeRel.Collections;
using TordeRel.InAppStore;
using UnityEngine;
using Xunit;

public class HelperTests : EngineTest
{
	[Fact]
	public void RingBufferKeepsTheLastItemsOldestFirst()
	{
		// With capacity 3, adding A to D drops A, and enumeration starts from the oldest item
		// kept.
		var buffer = new RingBuffer<string>(3);
		foreach (string s in new[] { "A", "B", "C", "D" }) buffer.Add(s);

		Assert.Equal(new[] { "B", "C", "D" }, buffer);
		Assert.Throws<ArgumentOutOfRangeException>(() => new RingBuffer<int>(0));
	}

	[Fact]
	public void ReadOnlyViewFollowsTheDictionaryAndRefusesChanges()
	{
		var dictionary = new Dictionary<string, int> { { "a", 1 } };
		// The view reads the dictionary itself, so a key added afterwards is visible through it.
		ReadOnlyDictionary<string, int> view = dictionary.ToReadOnly();
		dictionary["b"] = 2;

		Assert.Equal(2, view["b"]);
		Assert.Throws<NotSupportedException>(() => ((IDictionary<string, int>)view).Add("c", 3));
	}

	[Fact]
	public void SerializableDictionariesAddLookUpOverwriteAndInsertDefaults()
	{
		var numbers = new SerializableDictionary<string, int>();
		numbers.Add("one", 1);
		numbers["two"] = 2;
		numbers["one"] = 11;
		// Reading the missing key "three" returns 0 and inserts it, which ContainsKey then
		// confirms.
		Assert.Equal(new[] { 11, 2, 0 }, new[] { numbers["one"], numbers["two"], numbers["three"] });
		Assert.True(numbers.ContainsKey("three"));

		var ids = new ImplementationIDContainer();
		ids.Add("iOS", "com.game.unlock");
		ids["Ouya"] = "unlock";
		ids["Ouya"] = "unlock_all";
		// Missing ids read as null and are inserted; keys are matched case-sensitively, so "ios"
		// is absent.
		Assert.Equal(new[] { "com.game.unlock", "unlock_all", null }, new[] { ids["iOS"], ids["Ouya"], ids["Mac"] });
		Assert.True(ids.ContainsKey("Mac"));
		Assert.False(ids.ContainsKey("ios"));
	}

	[Fact]
	public void ArrayHelperAddsAndDeletesElements()
	{
		string[] array = null;
		// A null array is created by the first add.
		ArrayHelper.AddArrayElement(ref array, "a");
		ArrayHelper.AddArrayElement(ref array, "b");
		ArrayHelper.AddArrayElement(ref array, "c");
		// Removing index 1 drops "b" and moves "c" down.
		ArrayHelper.DeleteArrayElement(ref array, 1);
		Assert.Equal(new[] { "a", "c" }, array);

		// An index past the end leaves the array unchanged and logs a warning instead of throwing.
		ArrayHelper.DeleteArrayElement(ref array, 2);
		Assert.Equal(new[] { "a", "c" }, array);
		Assert.Contains("Warning: invalid index in DeleteArrayElement: 2", logs);

		List<int>[] lists = new List<int>[0];
		int[] numbers = { 5 };
		// Called without a value, the helper appends and returns a default: a new instance for
		// List<int>, 0 for int.
		Assert.NotNull(ArrayHelper.AddArrayElement(ref lists));
		Assert.Equal(0, ArrayHelper.AddArrayElement(ref numbers));
		Assert.Equal(new[] { 5, 0 }, numbers);
	}

	[Fact]
	public void ArrayListBecomesATypedList()
	{
		Assert.Equal(new List<int> { 1, 2 }, new ArrayList { 1, 2 }.ToList<int>());
		// Casting each element fails on the string, so the conversion throws InvalidCastException.
		Assert.Throws<InvalidCastException>(() => new ArrayList { 1, "two" }.ToList<int>());
	}

	[Fact]
	public void StringHelpersQuoteListAndDescribe()
	{
		var root = new GameObject("Root");
		var child = new GameObject("Child");
		child.transform.parent = root.transform;
		BadgeMenu menu = child.AddComponent<BadgeMenu>();

		Assert.Equal("\"a\"", "a".Quoted());
		Assert.Equal("\"5\"", ((object)5).Quoted());
		Assert.Equal("a\nb\n", new[] { "a", "b" }.List());
		Assert.Equal("\"a\"\n\"b\"\n", new[] { "a", "b" }.QuotedList());
		// A component's path is its transform path joined with "/", then "." and its type name; a
		// GameObject leaves the type empty.
		Assert.Equal("Root/Child.BadgeMenu", menu.Path());
		Assert.Equal("Root/Child.", child.Path());
		// InString prints null as "NULL", enumerables as quoted lists, and components by path; a
		// GameObject is described by its Transform; other values are quoted.
		Assert.Equal(new[] { "NULL", "\"a\"\n", "Root/Child.BadgeMenu", "Root/Child.Transform", "\"7\"" },
			new object[] { null, new[] { "a" }, menu, child, 7 }.Select(o => o.InString()));
		Assert.True("bridge".StartsWithFast("bri"));
		// An empty prefix always matches; a prefix longer than the string never does.
		Assert.True("bridge".StartsWithFast(""));
		Assert.False("bri".StartsWithFast("bridge"));
		Assert.False("bridge".StartsWithFast("brx"));
	}

	[Fact]
	public void MD5GivesTheLowerCaseHexDigest()
	{
		// The digest is 32 lower-case hex characters.
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5Tools.MD5("hello"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Tools.MD5(""));
	}

	[Fact]
	public void DrawXCrossesAtThePosition()
	{
		DebugHelper.DrawX(new Vector3(1, 2, 3), 2f, Color.red, 0.5f);

		// Size 2 around (1, 2, 3) gives the two diagonals from x 0 to 2 and y 1 to 3, with z
		// unchanged; each line keeps the 0.5 duration.
		Assert.Equal(new[] { "(0, 1, 3)-(2, 3, 3)", "(0, 3, 3)-(2, 1, 3)" }, EngineHost.lines.Select(l => l.start + "-" + l.end));
		Assert.All(EngineHost.lines, l => Assert.Equal(0.5f, l.duration));
	}

	private class EuroAnalyser : IProductInfoPriceAnalyser
	{
		/// <summary>
		/// Splits "0,99 €" at the space into the price text and the symbol.
		/// </summary>
		public void Analyse(string formattedPrice, out string price, out string currencySymbol)
		{
			string[] parts = formattedPrice.Split(' ');
			price = parts[0];
			currencySymbol = parts[1];
		}
	}

	[Fact]
	public void StoreBackEndsReportTheirIDsAndFeatures()
	{
		var go = new GameObject("store");
		// The Ouya back end is a plain object; the other two are components.
		IInAppStoreImplementation[] stores = { go.AddComponent<IosInAppStoreImplementation>(), go.AddComponent<MacInAppStoreImplementation>(), new OuyaInAppStoreImplementation() };

		Assert.Equal(new[] { "iOS", "Mac", "Ouya" }, stores.Select(s => s.GetImplementationID()));
		Assert.Equal(new[] { false, false, true }, stores.Select(s => s.GetSupportedFeatures().automaticallyRestoresTransactions));
		Assert.Equal(new[] { true, true, false }, stores.Select(s => s.GetSupportedFeatures().canUpdateProductInfo));
		Assert.All(stores, s => Assert.True(s.GetSupportedFeatures().canRetrieveProductPrice));
		// Unsupported features only log a warning.
		stores[2].RestoreTransactions();
		Assert.Contains("Warning: This feature is not supported on OUYA implementation", logs);

		var info = new InAppStoreProductInfo { formattedPrice = "0,99 €" };
		info.SetPriceAndCurrencySymbolFromFormattedPrice(new EuroAnalyser());
		Assert.Equal(new[] { "0,99", "€" }, new[] { info.price, info.currencySymbol });
	}
}
