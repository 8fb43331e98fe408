/*
 * Holds one level's pack number, level number, coin count, unlock flag and word list, each exposed
 * as a read-write property with no checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelNfo{
	private int _packNum;
	private int _levelNum;
	private int _coins;
	private bool _unlocked;
	
	private List<string[]> _words;

	public LevelNfo(int packNum, int levelNum, List<string[]> words){
		_packNum = packNum;
		_levelNum = levelNum;
		_words = words;
		_coins = 0;

		// Level 0, or any lower number, starts unlocked; every level starts with 0 coins.
		if(levelNum > 0) _unlocked = false;
		else _unlocked = true;
	}

	public int packNum{
		get{return _packNum;}
		set{_packNum = value;}
	}
	public int levelNum{
		get{return _levelNum;}
		set{_levelNum = value;}
	}
	public int coins{
		get{return _coins;}
		set{_coins = value;}
	}
	public bool unlocked{
		get{return _unlocked;}
		set{_unlocked = value;}
	}
	public List<string[]> words{
		get{return _words;}
		set{_words = value;}
	}
}
