/*
 * Holds a pack's number, difficulty, language, unlock flag, current-level index and its LevelNfo
 * list, all exposed through plain read-write properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pack {

	private int _packNum;
	private GlobalEnums.enumDifficulty _difficulty;
	private bool _unlocked;

	private GlobalEnums.enumLanguage _language;

	private int _currentLevel;

	public List<LevelNfo> levels;

	/// <summary>
	/// _packNum is still 0 when it is checked here, so a pack made this way always starts unlocked.
	/// </summary>
	public Pack(){
		levels = new List<LevelNfo>();
		_currentLevel = 0;
		if(_packNum > 1) _unlocked = false;
		else _unlocked = true;
	}

	/// <summary>
	/// The packNum argument only sets the unlock flag, with packs 1 and below unlocked; the packNum
	/// and difficulty properties keep their defaults until assigned.
	/// </summary>
	public Pack(int packNum, GlobalEnums.enumDifficulty difficulty){
		levels = new List<LevelNfo>();
		_currentLevel = 0;
		if(packNum > 1) _unlocked = false;
		else _unlocked = true;
	}

	public int packNum{
		get{return _packNum;}
		set{_packNum = value;}
	}
	public GlobalEnums.enumDifficulty difficulty{
		get{return _difficulty;}
		set{_difficulty = value;}
	}
	public bool unlocked{
		get{return _unlocked;}
		set{_unlocked = value;}
	}
	public GlobalEnums.enumLanguage language{
		get{return _language;}
		set{_language = value;}
	}
	public int currentLevel{
		get{return _currentLevel;}
		set{_currentLevel = value;}
	}
}
