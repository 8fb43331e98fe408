/*
 * Shows the level-selection panel for the pack chosen in GlobalVars. The header colours and text
 * follow the difficulty. One button per level of ManagerPref.Instance.currentPack is placed in the
 * grid. Each call to afficherLevel recolours and locks the buttons from saved progress, building
 * the grid first only when it is empty.
 */
using UnityEngine;

public class PanelLevelScript : MonoBehaviour {
	
	public GameObject grid;
	public GameObject btnLevel;
	public UILabel labelPack;
	public UILabel pourcentage;
	public UISprite background;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// A difficulty other than the three cases below leaves the colours and header text as they
	/// were; only the percentage is updated.
	/// </summary>
	public void afficherLevel() {
		pourcentage.text=ManagerPref.Instance.loadPourcentPackUnlock(GlobalVars.Instance.selectedLanguage,GlobalVars.Instance.selectedDifficulty,GlobalVars.Instance.selectedPack)+"%";
		switch (GlobalVars.Instance.selectedDifficulty) {
			case GlobalEnums.enumDifficulty.Easy :
				background.color = new Color32(0x89,0xd8,0,0xff);
				labelPack.color = new Color32(0x1d,0x91,0,0xff);
				labelPack.text = BaseTextManager.GetText("res_easy")+" "+GlobalVars.Instance.selectedPack.ToString();
				pourcentage.color = new Color32(0x1d,0x91,0,0xff);
				break;
			case GlobalEnums.enumDifficulty.Medium:
				background.color = new Color32(0xff,0x88,0x33,0xff);
				labelPack.color = new Color32(0xa8,0x47,0,0xff);
				labelPack.text = BaseTextManager.GetText("res_medium")+" "+GlobalVars.Instance.selectedPack.ToString();
				pourcentage.color = new Color32(0xa8,0x47,0,0xff);
				break;
			case GlobalEnums.enumDifficulty.Hard :
				background.color = new Color32(0xff,0x49,0x49,0xff);
				labelPack.color = new Color32(0xca,0,0,0xff);
				labelPack.text = BaseTextManager.GetText("res_hard")+" "+GlobalVars.Instance.selectedPack.ToString();
				pourcentage.color = new Color32(0xca,0,0,0xff);
				break;	
		}
		// Buttons are created only while the grid has no children; later calls restyle the
		// existing ones.
		if (grid.transform.childCount==0) {
			remplirGrid();
		}
		updateButton();	
	}
	
	/// <summary>
	/// Places ten buttons per row, 70 units apart, labelled from 1. Index 12 gives column 2 and row
	/// 1, so x = 2*70-315 = -175 and y = -70+20 = -50. The row index wraps after 100 levels.
	/// Nothing is created when currentPack is null.
	/// </summary>
	public void remplirGrid() {
		if(ManagerPref.Instance.currentPack!=null) {
			for (int i=0;i<ManagerPref.Instance.currentPack.levels.Count;i++){
				GameObject go =GameObject.Instantiate(btnLevel) as GameObject;
				go.transform.parent=grid.transform;	
				go.GetComponent<ButtonLevelScript>().setLevelNum(i);
				go.GetComponent<ButtonLevelScript>().setLabel(""+(i+1));
				go.transform.localScale=Vector3.one;
				int posx=(((i % 10))*70)-315;
				int posy=((((i / 10) % 10))*-70)+20;
				go.transform.localPosition= new Vector3(posx, posy);
				
			}
		}
	}
	
	/// <summary>
	/// If the selected pack is below the highest reached pack, every level is cyan and unlocked.
	/// Otherwise each level's levelNum is compared with the saved max level. Grid child i is
	/// assumed to be levels[i], the order remplirGrid creates them in.
	/// </summary>
	public void updateButton(){
		int maxPack=ManagerPref.Instance.load_max_pack(GlobalVars.Instance.selectedLanguage,GlobalVars.Instance.selectedDifficulty);
		int maxLevel=ManagerPref.Instance.load_max_level(GlobalVars.Instance.selectedLanguage,GlobalVars.Instance.selectedDifficulty);
		if(maxPack>GlobalVars.Instance.selectedPack){
			for(int i=0;i<grid.transform.childCount;i++){
				grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setBackground(Color.cyan);
				grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setUnlock(true);
			}
		}
		else  {
			// This branch also covers a selected pack above maxPack. Lower levels are green and
			// open, higher ones grey and locked, and the equal one blue and open.
			for(int i=0;i<grid.transform.childCount;i++){
				if(ManagerPref.Instance.currentPack.levels[i].levelNum<maxLevel){
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setBackground(new Color32(0x89,0xd8,0,0xff));
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setUnlock(true);
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().label.color=new Color32(0x1d,0x91,0,0xff);	
				}
				else if(ManagerPref.Instance.currentPack.levels[i].levelNum>maxLevel){
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setBackground(new Color32(0xc0,0xc0,0xc0,0xff));
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setUnlock(false);
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().label.color=Color.grey;
				}
				else {
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setBackground(new Color32(0x9f,0x9f,0xd9,0xff));
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().setUnlock(true);
					grid.transform.GetChild(i).GetComponent<ButtonLevelScript>().label.color=new Color32(0x29,0x29,0x82,0xff);	
				}
			}
		}
	}
}
