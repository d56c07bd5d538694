/*
 * Stores each value under two keys at once, so it can be looked up, changed or removed through
 * either key. Each entry is one shared item object that holds both keys and the value. The two key
 * dictionaries point at that same object, and a third dictionary maps the object to its value.
 * Add, the indexer setters, Remove and Clear change all three dictionaries together under one
 * lock, while lookups read the key dictionaries directly.
 */
using System.Collections.Generic;
using GalroRio;

namespace AIPortableService2
{
	public class CDoubleKeyDictionary<TKey1, TKey2, TValue>: IExceptionHandleMethod
	{private object mclsLock;

	 /// <summary>
	 /// Primary index with one entry per Key1; its Count is the entry count and its Values back
	 /// Items.
	 /// </summary>
	 private Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>> mdicKey1Storage;

	 /// <summary>
	 /// Secondary index over the same item objects, keyed by Key2; each Key2 must be unique here,
	 /// separately from Key1.
	 /// </summary>
	 private Dictionary<TKey2, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>> mdicKey2Storage;

	 /// <summary>
	 /// Keyed by the item object, and the item class has no equality override, so lookups match by
	 /// reference: only the exact stored object finds its value.
	 /// </summary>
	 private Dictionary<SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>, TValue> mdicValues;

	 /// <summary>
	 /// Returns the live item objects, so writing an item's Value field through this collection
	 /// changes what key lookups return but not the Values collection.
	 /// </summary>
	 public Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.ValueCollection Items
	 {
	  get
	  {
	   Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.ValueCollection lResult = null;

	   lResult = mdicKey1Storage.Values;

	   return lResult;
	  }
	 }

	 /// <summary>
	 /// Values as kept in the third dictionary, which Add and both indexer setters keep in step.
	 /// </summary>
	 public Dictionary<SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>, TValue>.ValueCollection Values
	 {
	  get
	  {
	   Dictionary<SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>, TValue>.ValueCollection lResult = null;

	   lResult = mdicValues.Values;

	   return lResult;
	  }
	 }

	 public Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.KeyCollection Keys1
	 {
	  get
	  {
	   Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.KeyCollection lResult = null;

	   lResult = mdicKey1Storage.Keys;

	   return lResult;
	  }
	 }

	 public Dictionary<TKey2, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.KeyCollection Keys2
	 {
	  get
	  {
	   Dictionary<TKey2, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>.KeyCollection lResult = null;

	   lResult = mdicKey2Storage.Keys;

	   return lResult;
	  }
	 }

	 private int Count
	 {
	  get
	  {
	   int lResult = 0;

	   lResult = mdicKey1Storage.Count;

	   return lResult;
	  }
	 }

	 public CDoubleKeyDictionary()
	 {
	  mclsLock = new object();
	  mdicKey1Storage = new Dictionary<TKey1, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>();
	  mdicKey2Storage = new Dictionary<TKey2, SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>>();
	  mdicValues = new Dictionary<SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>, TValue>();
	 }

	 /// <summary>
	 /// Builds one item first so both key dictionaries share it; for example, Add(1, "a", v) then
	 /// Add(2, "a", w) fails on the Key2 step and leaves only the first entry.
	 /// </summary>
	 public void Add(TKey1 iKey1, TKey2 iKey2, TValue iValue)
	 {
	  SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell;

	  lclsCell = new SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>();
	  lclsCell.Key1 = iKey1;
	  lclsCell.Key2 = iKey2;
	  lclsCell.Value = iValue;

	  lock (mclsLock)
	  {
	   // A duplicate Key2 throws after Key1 is already stored, so that Key1 entry is taken out again; a
	   // duplicate Key1 throws before anything is stored.
	   mdicKey1Storage.Add(iKey1, lclsCell);
	   try
	   {
	    mdicKey2Storage.Add(iKey2, lclsCell);
	   }
	   catch
	   {
	    mdicKey1Storage.Remove(iKey1);
	    throw;
	   }
	   // Reached only once both keys are stored, so Add never leaves the value dictionary holding
	   // an item that the key dictionaries lack.
	   mdicValues.Add(lclsCell, iValue);
	  }
	 }

	 public TValue this[TKey1 iKey]
	 {
	  get
	  {
	   TValue lValue = default(TValue);

	   // An absent key throws KeyNotFoundException; TryGetValue returns false instead.
	   lValue = mdicKey1Storage[iKey].Value;

	   return lValue;
	  }
	  set
	  {
	   lock (mclsLock)
	   {
	    // Updates an existing entry only: an absent key throws rather than adding, since there is
	    // no second key to pair with it.
	    SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell = mdicKey1Storage[iKey];
	    // The item is shared, so this one write is seen through both key lookups; the value
	    // dictionary is brought into step on the next line.
	    lclsCell.Value = value;
	    mdicValues[lclsCell] = value;
	   }
	  }
	 }

	 public TValue this[TKey2 iKey]
	 {
	  get
	  {
	   TValue lValue = default(TValue);

	   lValue = mdicKey2Storage[iKey].Value;

	   return lValue;
	  }
	  set
	  {
	   lock (mclsLock)
	   {
	    // Same steps as the Key1 setter, reached through the Key2 index.
	    SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell = mdicKey2Storage[iKey];
	    lclsCell.Value = value;
	    mdicValues[lclsCell] = value;
	   }
	  }
	 }

	 public bool Remove(TKey1 iKey)
	 {
	  bool lResult;
	  SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell;

	  lResult = false;

	  lock (mclsLock)
	  {
	   // The found item carries the other key, which is how its Key2 entry is removed too; an
	   // absent key returns false and changes nothing.
	   if (mdicKey1Storage.TryGetValue(iKey, out lclsCell))
	   {
	    mdicKey1Storage.Remove(iKey);
	    mdicKey2Storage.Remove(lclsCell.Key2);
	    mdicValues.Remove(lclsCell);
	    lResult = true;
	   }
	  }
	  return lResult;
	 }

	 public bool Remove(TKey2 iKey)
	 {
	  bool lResult;
	  SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell;

	  lResult = false;

	  lock (mclsLock)
	  {
	   // Mirror of Remove by Key1, using the item's Key1 to clear the primary index.
	   if (mdicKey2Storage.TryGetValue(iKey, out lclsCell))
	   {
	    mdicKey2Storage.Remove(iKey);
	    mdicKey1Storage.Remove(lclsCell.Key1);
	    mdicValues.Remove(lclsCell);
	    lResult = true;
	   }
	  }
	  return lResult;
	 }

	 public bool TryGetValue(TKey1 iKey, out TValue oValue)
	 {
	  bool lResult = false;
	  TValue lValue = default(TValue);

	  SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell;
	  // An absent key returns false with oValue set to default(TValue).
	  if (mdicKey1Storage.TryGetValue(iKey, out lclsCell))
	  {
	   lResult = true;
	   lValue = lclsCell.Value;
	  }
	  oValue = lValue;
	  return lResult;
	 }

	 public bool TryGetValue(TKey2 iKey, out TValue oValue)
	 {
	  bool lResult = false;
	  TValue lValue = default(TValue);

	  SDoubleKeyDictionaryItem<TKey1, TKey2, TValue> lclsCell;
	  if (mdicKey2Storage.TryGetValue(iKey, out lclsCell))
	  {
	   lResult = true;
	   lValue = lclsCell.Value;
	  }
	  oValue = lValue;
	  return lResult;
	 }

	 public bool ContainsKey(TKey1 iKey)
	 {
	  bool lResult;

	  lResult = mdicKey1Storage.ContainsKey(iKey);

	  return lResult;
	 }

	 public bool ContainsKey(TKey2 iKey)
	 {
	  bool lResult;

	  lResult = mdicKey2Storage.ContainsKey(iKey);

	  return lResult;
	 }

	 public void Clear()
	 {
	  lock (mclsLock)
	  {
	   // All three are cleared under one lock, so other locked operations never see them out of
	   // step.
	   mdicKey1Storage.Clear();
	   mdicKey2Storage.Clear();
	   mdicValues.Clear();
	  }
	 }

	 /// <summary>
	 /// Rethrows any exception passed to this handler.
	 /// </summary>
	 void IExceptionHandleMethod.ExceptionHandle(CException iException)
	 {
	  throw iException;
	 }
	}
}
