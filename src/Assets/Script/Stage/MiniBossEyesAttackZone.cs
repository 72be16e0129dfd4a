/*
 * This is the hitbox of the MiniBossEyes held in GroupDeath. Once that boss wakes, this object
 * retags itself Enemy. From then on, each hit from a player's bullet, special bullet or bomb
 * subtracts that weapon's attack from the boss HP and gives the owning player 10 score. Touching
 * an EnemiesKiller destroys the boss object outright.
 */
using UnityEngine;

public class MiniBossEyesAttackZone : MonoBehaviour {
	public GameObject GroupDeath;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The retag never reverses. Before the boss wakes, every branch in OnTriggerEnter2D is
		// skipped.
		if(GroupDeath.GetComponent<MiniBossEyes>().isON == true){
			tag = "Enemy";
		}
	}
	void OnTriggerEnter2D(Collider2D ifTouch){
		if(tag == "Enemy" && ifTouch.tag == "EnemiesKiller"){
			Destroy(GroupDeath.gameObject);
		}
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1){
			// Damage is read from whichever BulletState FindObjectOfType returns, not from the
			// colliding object.
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<BulletState>().BulletAtk;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 10;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet"){
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 10;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM"){
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<BoomState>().boomATK;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 10;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1){
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 10;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 10;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P"){
			GroupDeath.GetComponent<MiniBossEyes>().HP -= FindObjectOfType<BoomState2P>().boomATK;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 10;
			}
		}
	}
}
