/*
 * Serves as a slime's hit area. Each frame it mirrors the slime's death into its own tag, Enemy
 * while alive and Untagged afterwards, and every damage check requires Enemy, so a dead slime
 * takes no more hits. On entry, each projectile tag subtracts an attack value from Slime.HP and
 * gives 15 points to that player if alive.
 */
using UnityEngine;

public class SlimeAttackZone : MonoBehaviour {

	public GameObject slimeMonster;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//死亡動畫部分
		if (slimeMonster.GetComponent<Slime>().isDeath == true)
		{
			tag = "Untagged";
		}
		else
		{
			tag = "Enemy";
		}
	}

	void OnTriggerEnter2D( Collider2D ifTouch ){
		
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1){
			
			// The damage comes from whichever BulletState FindObjectOfType returns, not from the
			// touching collider; the other tags work the same way with their own types.
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<BulletState>().BulletAtk; //user's score+15

			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 15;
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet"){
			
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk; //user's score+15
			
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 15;
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM"){
			
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<BoomState>().boomATK; //user's score+15
			
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 15;
			}
		}
		
		//多人部分
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1){
			
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<BulletState2P>().BulletAtk; //user's score+15
			
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 15;
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){
			
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk; //user's score+15
			
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 15;
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P"){
			
			slimeMonster.GetComponent<Slime>().HP -= FindObjectOfType<BoomState2P>().boomATK; //user's score+15
			
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 15;
			}
		}

		// Not gated by the tag, so this also removes the slime during its death sequence.
		if(ifTouch.tag == "EnemiesKiller"){
			
			Destroy (slimeMonster.gameObject);
		}
	}
	
	void OnTriggerStay2D( Collider2D ifStay ){
		
		if(ifStay.tag == "EnemiesKiller"){
			
			Destroy (slimeMonster.gameObject);
		}
	}
}
