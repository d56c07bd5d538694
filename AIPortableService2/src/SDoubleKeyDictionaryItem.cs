/*
 * Holds both keys and the value for one dictionary entry.
 */
namespace AIPortableService2
{
	public class SDoubleKeyDictionaryItem<TKey1, TKey2, TValue>
	{public TKey1 Key1;

	 public TKey2 Key2;

	 public TValue Value;
	}
}
