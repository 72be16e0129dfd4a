/*
 * Receives hits for the Boss4 fight. Once the boss's isON is set, it retags itself Enemy, and each
 * player projectile entering it lowers the scene's Boss4 HP and gives 10 points to the matching
 * player if that player still has lives.
 */
using UnityEngine;

public class Boss4AttackZone : MonoBehaviour 
{

	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update() 
	{
		// This is checked every frame, so the tag becomes Enemy on the first frame isON is true
		// and stays that way.
		if (FindObjectsOfType<Boss4>().Length >= 1 && FindObjectOfType<Boss4>().isON == true)
		{
			//**識別玩家子彈用
			tag = "Enemy";
		}
	}

	private void OnTriggerEnter2D(Collider2D ifTouch)
	{
		//**識別更改為敵方
		if (ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
		{
			// The damage comes from whichever BulletState FindObjectOfType returns, not from the
			// projectile that entered. Only the Bullet and Bullet2P cases first check that such a
			// component exists.
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<BulletState>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 10;
		}
		if (ifTouch.tag == "SP_Bullet")
		{
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 10;
		}
		if (ifTouch.tag == "BOOM")
		{
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<BoomState>().boomATK; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 10;
		}


		if (ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
		{
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<BulletState2P>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 10;
		}
		if (ifTouch.tag == "SP_Bullet2P")
		{
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 10;
		}
		if (ifTouch.tag == "BOOM2P")
		{
			FindObjectOfType<Boss4>().HP -= FindObjectOfType<BoomState2P>().boomATK; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 10;
		}
	}
}
