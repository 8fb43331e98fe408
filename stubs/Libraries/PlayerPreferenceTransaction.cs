// Stands in for the maker's PlayerPreferenceTransaction: one value and what was spent of it, as packed by CloudUtils.
using System;

[Serializable]
public class PlayerPreferenceTransaction
{
	public int val;
	public long spent;
}
