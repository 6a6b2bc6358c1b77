/*
 * Reacts to the beam on each spawned monster. While the beam's colliderFlag is true, the monster
 * shows its defeated parts, disables its collider and destroys the monster three slots behind it.
 * After the judgement clears the flag, the monster the beam touches plays an attack on the beam
 * and destroys every monster from three slots ahead to the end of CreateMonster.
 */
using UnityEngine;
using System.Collections;

public class MonsterScript : MonoBehaviour {
	public GameObject allMonster;
	public GameObject u_monster;
	public GameObject t_monster;
	
	public Material attackMateirla;
	
	public int monsterId;
	public string monsterName;
	
    void Start () {
	
    }
	
	void OnTriggerEnter (Collider collider) {
			
			// The entering collider is expected to carry a BeamScript.
			if(collider.GetComponent<BeamScript>().colliderFlag == true){
					allMonster.SetActive(false);
					u_monster.SetActive(true);
					t_monster.SetActive(true);

					gameObject.GetComponent<BoxCollider>().enabled = false;
						// Monster 5, for example, destroys slot 2. Monsters 0 to 2 have no slot
						// three behind them.
						if(monsterId > 2){
								int beforeMonsterId = monsterId - 3;
								GameObject CreatMonster = GameObject.Find("GameManager").GetComponent<GameManagerScript>().CreateMonster[beforeMonsterId];
								Destroy(CreatMonster);
						}
					
			}else{
					StartCoroutine("AttackAnimation", collider.gameObject);

				int target = monsterId + 3;
				int leng = GameObject.Find("GameManager").GetComponent<GameManagerScript>().CreateMonster.Length;
				for(int i = target ; i < leng ; i++){
						GameObject myDestroy = GameObject.Find("GameManager").GetComponent<GameManagerScript>().CreateMonster[i];
						Destroy(myDestroy);
				}
			}
	}
	
	// 攻撃を受けた時のアニメーション
	IEnumerator AttackAnimation (GameObject colliderObj) {
			iTween.Stop (colliderObj.transform.parent.gameObject);
			yield return new WaitForSeconds(0.6f);
		
			// With no material assigned, one is loaded from Resources by the prefab name that
			// KaijuCreate stored. For example, "MonsterParentC" loads
			// "Monster/Monster3/MonsterC_2".
			if(attackMateirla == null){
				Debug.Log("attackMateirla is null");
				string aName = string.Empty;
				switch(monsterName)
				{
					case "MonsterParentA":
					aName = "Monster1/MonsterA_2";
						break;
					case "MonsterParentB":
					aName = "Monster2/MonsterB_2";
						break;
					case "MonsterParentC":
					aName = "Monster3/MonsterC_2";
						break;
					case "MonsterParentD":
					aName = "Monster4/MonsterD_2";
						break;
					case "MonsterParentE":
					aName = "Monster5/MonsterE_2";
						break;
				}
				Debug.Log(aName);
				Material mt = Resources.Load("Monster/" + aName) as Material;
				Debug.Log(mt.name);
				attackMateirla = mt;
			}
			Debug.Log("attackMateirla : " + attackMateirla);

			Debug.Log("attackMateirla.name : " + attackMateirla.name);
			
			allMonster.renderer.material = attackMateirla;
			
			// Knocks the beam's parent back 15 units left and 15 up after the 0.6-second pause.
			iTween.MoveBy (colliderObj.transform.parent.gameObject, iTween.Hash ("x", -15,"y", 15, "time", 1f));
			
			GameObject.FindWithTag("Audio").SendMessage("SEPlay",9);
	}

	
}
