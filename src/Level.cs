/// <summary>
/// Plain data holder for a level's number, coin count and unlock flag, read and written through
/// getter and setter pairs; ToString gives text such as "[Num : 3, Coin : 2, Unlocked : True]".
/// </summary>
public class Level
{
	private int num;
	private int coin;
	private bool unlocked;
	
	public Level (int _num, int _coin, bool _unlocked)
	{
		num = _num;
		coin = _coin;
		unlocked = _unlocked;
	}
	public int getNum (){
		return num;
	}
	public int getCoin (){
		return coin;
	}
	public bool getUnlocked (){
		return unlocked;
	}
	public void setNum (int _num){
		num = _num;
	}
	public void setCoin (int _coin){
		coin = _coin;
	}
	public void setUnlocked (bool _unlocked){
		unlocked = _unlocked;
	}
	public override string ToString ()
	{
		return "[Num : " + num + ", Coin : " + coin + ", Unlocked : " + unlocked + "]";
	}
}
