/*
 * Controls a returning mini-boss ball that cycles through three actionStatus phases: wait, close
 * in on the stage camera's height, then chase one player's height while moving left and leaving a
 * trail effect. When a second player exists, Start picks which player to follow at random. That
 * choice is revisited whenever the ball reaches the object named S8_MiniBossImpactStopLine, which
 * also teleports the ball to one of two named come-back points and restarts the cycle at phase 0.
 * Update destroys the ball, awarding 50 points per living player, once its HP or the mini-boss's
 * HP is at or below zero.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType05EX : MonoBehaviour
{
	Rigidbody2D mybody;
	public GameObject ballDeath, ballType05_Effect;
	/// <summary>
	/// Both points are looked up by scene object name in Start, so both objects must exist before
	/// their transforms can be read.
	/// </summary>
	Transform comeBackPointUP, comeBackPointDown;
	public int actionStatus, HP; 
	public float moveSpeed;
	float upMoveSpeed, downMoveSpeed;
	public float startMoveSpeed;
	/// <summary>
	/// Keeps the inspector value so that each phase 1 starts from the same speed after the decay
	/// has run it down.
	/// </summary>
	float originStartMoveSpeed;

	//先移動到固定點等待
	float countBallEffectDelay, countWaitDelay;
	public float countWaitTime;
	//隨機判定要跟的玩家
	bool follow1P;

	// Use this for initialization
	void Start()
	{
		mybody = GetComponent<Rigidbody2D> ();
		comeBackPointUP = GameObject.Find ("S8_MiniBallBA5_PointUP").transform;
		comeBackPointDown = GameObject.Find ("S8_MiniBallBA5_PointDown").transform;
		// This is the base vertical correction speed of one unit per second; the chase scales it
		// by 1, 1.2 or 1.5 depending on the height gap.
		upMoveSpeed = 1f;
		downMoveSpeed = -upMoveSpeed;
		originStartMoveSpeed = startMoveSpeed;
		//是雙人才隨機判定
		if (FindObjectsOfType<Player2P>().Length >= 1) {
			// Integer Random.Range excludes the upper bound, giving 0 to 3; values 0 and 1 pick
			// the first player, so each player is followed half the time.
			RandomFollowPlayer (Random.Range (0, 4));	
		} else {
			follow1P = true;
		}
		countBallEffectDelay = 0f;
		countWaitDelay = 0f;
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1) {
			if (FindObjectOfType<S8_MiniBoss>().crazyMode == true) {
				// Crazy mode doubles HP and adds a flat 3.5 to the leftward chase speed.
				HP *= 2; 
				moveSpeed += 3.5f;
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		//檢查破壞
		if ((FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss> ().HP <= 0) || HP <= 0) {
			//產生破壞時的煙火
			if (ballDeath != null) {
				Instantiate (ballDeath, transform.position, transform.rotation);
			}
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 50; //好棒
			}
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 50; //好棒
			}
			Destroy (this.gameObject);
		}

		//會爆炸的球體初始化待機
		if (actionStatus == 0) {
			countWaitDelay += Time.deltaTime;
			if (countWaitDelay > countWaitTime) {
				countWaitDelay = 0f;
				actionStatus = 1;
			}
		} else if (actionStatus == 1) {
			//往前衝 並且停止在攝影機的位置高度
			startMoveSpeed -= Time.deltaTime;
			// The ball moves down when above the camera and up when below; at exactly the camera
			// height neither branch runs and the previous velocity is kept.
			if (transform.position.y > FindObjectOfType<CameraControllerState8> ().transform.position.y) {
				mybody.velocity = new Vector2 (0f, -startMoveSpeed);
			} else if (transform.position.y < FindObjectOfType<CameraControllerState8> ().transform.position.y) {
				mybody.velocity = new Vector2 (0f, startMoveSpeed);
			}
			//可以開始追蹤玩家跑了
			if (startMoveSpeed <= 0f) {
				mybody.velocity = new Vector2 (0f, 0f);
				startMoveSpeed = originStartMoveSpeed;
				actionStatus = 2;
			}
		} else if (actionStatus == 2) {
			//產生視覺效果
			countBallEffectDelay += Time.deltaTime;
			// Spawns a trail effect about every 0.12 s while chasing.
			if (countBallEffectDelay > 0.12f) {
				countBallEffectDelay = 0f;
				Instantiate (ballType05_Effect, transform.position, transform.rotation);
			}

			//隨機判定追其中一個玩家的Y軸差距跟欲往前進的速度
			if (follow1P == true) {
				// Vertical speed follows the gap to the player: under 1 unit gives none, 1 to 2
				// gives 1, 2 to 3 gives 1.2, and 3 or more gives 1.5. For example, a ball 2.5
				// above the player moves down at 1.2 while moving left at moveSpeed. The 3 test
				// must come before the 2 and 1 tests. At an equal height the velocity is left
				// unchanged.
				if (transform.position.y > FindObjectOfType<Player> ().transform.position.y) {
					if (transform.position.y - FindObjectOfType<Player> ().transform.position.y < 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, 0f);
					} else if (transform.position.y - FindObjectOfType<Player> ().transform.position.y >= 3f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed * 1.5f);
					} else if (transform.position.y - FindObjectOfType<Player> ().transform.position.y >= 2f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed * 1.2f);
					} else if (transform.position.y - FindObjectOfType<Player> ().transform.position.y >= 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed);
					}
				} else if (transform.position.y < FindObjectOfType<Player> ().transform.position.y) {
					if (FindObjectOfType<Player> ().transform.position.y - transform.position.y < 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, 0f);
					} else if (FindObjectOfType<Player> ().transform.position.y - transform.position.y >= 3f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed * 1.5f);
					} else if (FindObjectOfType<Player> ().transform.position.y - transform.position.y >= 2f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed * 1.2f);
					} else if (FindObjectOfType<Player> ().transform.position.y - transform.position.y >= 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed);
					}
				}
			} else if (follow1P == false) {
				// Uses the same banding as above, measured against the second player.
				if (transform.position.y > FindObjectOfType<Player2P> ().transform.position.y) {
					if (transform.position.y - FindObjectOfType<Player2P> ().transform.position.y < 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, 0f);
					} else if (transform.position.y - FindObjectOfType<Player2P> ().transform.position.y >= 3f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed * 1.5f);
					} else if (transform.position.y - FindObjectOfType<Player2P> ().transform.position.y >= 2f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed * 1.2f);
					} else if (transform.position.y - FindObjectOfType<Player2P> ().transform.position.y >= 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, downMoveSpeed);
					}
				} else if (transform.position.y < FindObjectOfType<Player2P> ().transform.position.y) {
					if (FindObjectOfType<Player2P> ().transform.position.y - transform.position.y < 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, 0f);
					} else if (FindObjectOfType<Player2P> ().transform.position.y - transform.position.y >= 3f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed * 1.5f);
					} else if (FindObjectOfType<Player2P> ().transform.position.y - transform.position.y >= 2f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed * 1.2f);
					} else if (FindObjectOfType<Player2P> ().transform.position.y - transform.position.y >= 1f) {
						mybody.velocity = new Vector2 (-moveSpeed, upMoveSpeed);
					}
				}
			}
		}
	}
	void RandomFollowPlayer(int randomNumber)
	{
		if (randomNumber < 2) {
			follow1P = true;
		} else {
			follow1P = false;
		}
	}
	/// <summary>
	/// Value 0 teleports the ball to the upper point and 1 to the lower point, keeping z at -1; any
	/// other value leaves the position unchanged.
	/// </summary>
	void RandomComeBackPoint(int randomNumber)
	{
		switch (randomNumber) {
		case 0:
			transform.position = new Vector3 (comeBackPointUP.position.x, comeBackPointUP.position.y, -1f);
			break;
		case 1:
			transform.position = new Vector3 (comeBackPointDown.position.x, comeBackPointDown.position.y, -1f);
			break;
		}
	}
	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// Each counted hit takes damage from the first matching bullet or bomb component in the
		// scene and gives its owner one point while that owner has lives left.
		if (tag == "Enemy" && ifTouch.tag == "Bullet") {
			if (FindObjectsOfType<BulletState>().Length >= 1) {
				HP -= FindObjectOfType<BulletState>().BulletAtk;
				if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
					FindObjectOfType<Player> ().score += 1; 
				}
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			HP -= FindObjectOfType<SP_BulletState> ().BulletAtk;
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM") {
			HP -= FindObjectOfType<BoomState> ().boomATK;
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "Bullet2P") {
			if (FindObjectsOfType<BulletState2P>().Length >= 1) {
				HP -= FindObjectOfType<BulletState2P> ().BulletAtk;
				if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
					FindObjectOfType<Player2P> ().score += 1; 
				}
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			HP -= FindObjectOfType<SP_BulletState2P> ().BulletAtk;
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			HP -= FindObjectOfType<BoomState2P> ().boomATK;
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 1; 
			}
		}
		// Reaching the stop line ends a chase. The target switches away from a player flagged
		// dead, or falls back to the first player when there is no second. The ball is then
		// stopped, moved to a random come-back point and sent back to the wait phase with its
		// timer cleared.
		if (actionStatus == 2 && ifTouch.name == "S8_MiniBossImpactStopLine") {
			if (FindObjectsOfType<Player2P> ().Length >= 1 && follow1P == false && FindObjectOfType<Player2P> ().isDeath2P == true) {
				follow1P = true;
			} else if (FindObjectsOfType<Player2P> ().Length >= 1 && follow1P == true && FindObjectOfType<Player> ().isDeath == true) {
				follow1P = false;
			} else if (FindObjectsOfType<Player2P> ().Length <= 0) {
				follow1P = true;
			}
			countWaitDelay = 0f;
			mybody.velocity = new Vector2 (0f, 0f);
			RandomComeBackPoint (Random.Range (0, 2));
			actionStatus = 0;
		}
	}
}
