/*
 * Moves a ball enemy between nine grid positions. At each stop it fires a volley, and it is
 * removed when it or an S8_MiniBoss in the scene runs out of HP. Update runs a small state
 * machine. actionStatus 0 waits three seconds. In state 1 the ball alternates between a standby
 * wait at position distanceStatus and a move toward LetMoveDistance, which RandomLetsMoveDistance
 * picks. A move slows two per-axis speed magnitudes at a rate and sign chosen by the pair of
 * positions, and it ends when both reach zero. ReturnToStandBy then makes the destination the new
 * position, restores the saved speeds, stops the body and spawns ballType03 at the shoot points.
 * OnTriggerEnter2D lowers HP from player projectiles, and the boss's crazyMode raises HP, shortens
 * the wait and swaps in the EX shoot points.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType03EX : MonoBehaviour
{
	/// <summary>
	/// Fetched in Start from the same GameObject. Every move branch and ReturnToStandBy write its
	/// velocity, so the object must carry a Rigidbody2D.
	/// </summary>
	private Rigidbody2D mybody;
	/// <summary>
	/// All Animator components on this object and its children, since GetComponentsInChildren
	/// includes the object itself. Animate pushes actionStatus into each of them every frame.
	/// </summary>
	private Animator[] animators;

	// 生命結束時效果
	public GameObject ballDeath;

	// <0，死亡 ; 0，綠色大球停止移動狀態時，1， 綠色大球開始移動狀態
	public int actionStatus;

	// 召喚怪物
	public GameObject ballType03;
	/// <summary>
	/// Spawn poses used on each arrival outside crazy mode. Each entry gets one ballType03 at its
	/// position and rotation, so an empty array fires nothing.
	/// </summary>
	public Transform[] shootPoint;
	/// <summary>
	/// Same role as shootPoint, but used instead when an S8_MiniBoss exists and its crazyMode is
	/// true at the moment of arrival.
	/// </summary>
	public Transform[] shootPointEX;

	// 停止移動狀態時，為真
	public bool comeBackToStandBy;

	// 移動距離
	public int LetMoveDistance;
	
	// 起始狀態，綠色大球初始化移動的方式，將決定其移動軌跡
	public int distanceStatus;

	//生命值與移動速度
	public int HP;
	/// <summary>
	/// Horizontal speed as a magnitude. The move branches supply the direction by negating it or
	/// not, decrement it toward zero each frame and restore it from originSpeed on arrival.
	/// </summary>
	public float moveSpeed;
	/// <summary>
	/// Vertical counterpart of moveSpeed. Positive values become upward velocity unless the branch
	/// negates them.
	/// </summary>
	public float upAndDownMoveSpeed;
	
	/// <summary>
	/// Inspector moveSpeed as captured in Start. ReturnToStandBy copies it back so every move
	/// starts from the same speed, whatever a previous move left behind.
	/// </summary>
	private float originSpeed;
	/// <summary>
	/// Saved vertical start speed, restored in ReturnToStandBy together with originSpeed.
	/// </summary>
	private float originUpAndDownMoveSpeed;

	// 綠球在每個定位點休息的時間
	private float countLetsMoveDelay;
	/// <summary>
	/// Seconds of standby before the next move, compared with countLetsMoveDelay using a strict
	/// greater-than. Crazy mode lowers it by one in Start, e.g. 3 becomes 2.
	/// </summary>
	public float countLetsMoveTime;

	// 綠球不會連續轉變動作方式，必須要有間隔
	private float countChangeActionDelay;
	
	/// <summary>
	/// Runs once before the first Update. It caches components, applies the crazy-mode bonus and
	/// snapshots the speeds that ReturnToStandBy later restores.
	/// </summary>
	void Start()
	{
		mybody	   = this.GetComponent<Rigidbody2D>();
		animators  = this.GetComponentsInChildren<Animator>();

		//建立繼承的HP與移動速度值
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode)
		{
			// Runs only when at least one S8_MiniBoss exists (checked first so FindObjectOfType
			// has something to return) and that boss has crazyMode set. For example, HP 60 becomes
			// 100, and the wait at each stop drops by one second.
			HP += 40;
			countLetsMoveTime--;
		}

		// Starting at 5 rather than 0 means the first standby wait is already five seconds along.
		// With countLetsMoveTime below 5, the first move starts on the first standby frame, e.g.
		// 5.016 > 3.
		countLetsMoveDelay   = 5f;       
		// Captured after the crazy-mode step, which changes only HP and the wait, so these are the
		// inspector speeds.
		originSpeed	         = moveSpeed;
		originUpAndDownMoveSpeed = upAndDownMoveSpeed;
		// Starting from zero makes state 0 last just over three seconds before the ball first
		// moves.
		countChangeActionDelay   = 0f;
	}	

	// Update is called once per frame
	void Update ()
	{
		//當生命值歸0，刪除自己
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0 || HP <= 0)
		{
			// 生命結束時，召喚效果
			if (ballDeath != null) { Instantiate(ballDeath, transform.position, transform.rotation); }
			// Reached when the S8_MiniBoss found in the scene has HP at or below zero, or this
			// ball's own HP is, because && binds before ||. The death effect is spawned at the
			// ball's pose first. Destroy takes effect after the frame, so the rest of Update,
			// including Animate, still runs this frame.
			Destroy(gameObject);
		}
		
		// 綠色大球的移動(狀態0:停止Stop; 狀態1:移動Move)
		if (actionStatus == 0)
		{
			// 綠色大球開始移動
			countChangeActionDelay += Time.deltaTime;
			// The time accumulates only while actionStatus is 0. Once it passes three seconds
			// (about 188 frames at 0.016 s), the ball switches to the move state and the counter
			// is cleared. No line in this class sets actionStatus back to 0.
			if (countChangeActionDelay > 3f)
			{
				countChangeActionDelay = 0f;
				actionStatus = 1;
			}
		}
		else if (actionStatus == 1)
		{
			// Standby runs while comeBackToStandBy is true and a position is set. Otherwise the
			// move blocks below run. With distanceStatus 0, neither the standby branch nor any
			// move block matches, so the ball is left as it is.
			if (comeBackToStandBy && distanceStatus != 0)
			{ 
				// 綠球在定位點做移動
				countLetsMoveDelay += Time.deltaTime;
				// The wait ends once the accumulated standby time exceeds countLetsMoveTime. The
				// destination is picked at that moment, not on arrival.
				if (countLetsMoveDelay > countLetsMoveTime)
				{
					// 綠球往隨機方向移動
					RandomLetsMoveDistance(Random.Range(0, 8));
					// Clearing the counter here makes the next standby wait start from zero.
					// Clearing comeBackToStandBy hands the next frame to the move blocks.
					countLetsMoveDelay = 0f;
					comeBackToStandBy = false;
				}
			}
			else
			{
				// distanceStatus = 1 綠球往[9]移動
				if (distanceStatus == 1)
				{
					// From position 1, the signs and rates lay the positions out as a
					// three-by-three grid numbered left to right, bottom row first: +x toward 2
					// and 3, +y toward 4 and 7. A LetMoveDistance with no branch here leaves the
					// velocity and both speeds unchanged, so the arrival test below never fires.
					if (LetMoveDistance == 2)
					{
						// Slowing at 2 per second from a start speed of 2 stops the ball after 1
						// s, having covered 2·1 − ½·2·1² = 1 unit. Rate 1 takes 2 s and covers 2
						// units, so the rate chooses a one-step or two-step move.
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						// Zeroing the vertical speed every frame keeps this move purely
						// horizontal. It also leaves the arrival test waiting on moveSpeed alone.
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						// Forcing moveSpeed to zero makes this a straight vertical move, with the
						// arrival test depending only on upAndDownMoveSpeed.
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						// Each axis slows on its own and stops when its own speed runs out. With
						// equal start speeds and equal rates, both axes stop together and the path
						// is a straight diagonal. Unequal start speeds make one axis finish first
						// and the path bends.
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						// Both magnitudes have run out, so the ball counts as arrived.
						// ReturnToStandBy adopts LetMoveDistance as the position, restores the
						// speeds, stops the body and fires.
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						// One decrement can overshoot below zero, e.g. 0.02 − 2·0.016 = −0.012,
						// which pushes slightly the wrong way for that frame. Clamping to zero
						// holds this axis still while the other axis finishes.
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						// Mirror of the clamp above for the vertical axis when the horizontal one
						// is still moving.
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 2 綠球往[7]移動
				else if (distanceStatus == 2)
				{
					// From position 2, targets 1, 4 and 7 lie one column left and use −moveSpeed.
					// Targets 3, 6 and 9 lie right and use +moveSpeed, each one step at rate 2.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						// Negating at the velocity keeps moveSpeed a non-negative magnitude apart
						// from overshoot, so the same > 0 checks and clamps work for both
						// directions.
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed );
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed , upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 3 綠球往[6]移動
				else if (distanceStatus == 3)
				{
					// From position 3, every other column lies to the left, so each horizontal
					// velocity here is −moveSpeed or zero. Rate 1 reaches column 1 and rate 2
					// reaches column 2.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						// moveSpeed is forced to zero, so −moveSpeed is zero and the move goes
						// straight up one row to 6.
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 4 綠球往[3]移動
				else if (distanceStatus == 4)
				{
					// From position 4, targets 1 to 3 use −upAndDownMoveSpeed (down one row), 5
					// and 6 are horizontal only, and 7 to 9 go up one row. The vertical rate is
					// always 2 because every row is one step away.
					if (LetMoveDistance == 1)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 5 綠球往[2]移動
				else if (distanceStatus == 5)
				{
					// From the centre position 5, every neighbour is one step away on each moving
					// axis. Every decrement in this block therefore uses rate 2, and only the
					// signs differ.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 6 綠球往[1]移動
				else if (distanceStatus == 6)
				{
					// From position 6, every horizontal velocity is −moveSpeed or zero. Rate 1
					// reaches column 1 and rate 2 reaches column 2, while rows are one step up or
					// down at rate 2.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 7 綠球往[4]移動
				else if (distanceStatus == 7)
				{
					// From position 7, every vertical velocity is −upAndDownMoveSpeed or zero.
					// Rate 1 reaches the bottom row and rate 2 the middle row, while targets 8 and
					// 9 are horizontal only.
					if (LetMoveDistance == 1)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 8 綠球往[5]移動
				else if (distanceStatus == 8)
				{
					// From position 8, targets below use −upAndDownMoveSpeed, with rate 1 for the
					// bottom row and rate 2 for the middle row. Left targets negate moveSpeed,
					// always at rate 2 since both side columns are one step away.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 9)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
				// distanceStatus = 9 綠球往[8]移動
				else if (distanceStatus == 9)
				{
					// From position 9, both components are negated or zero because every other
					// position lies left, below, or both. Rate 1 marks two steps and rate 2 marks
					// one step on each axis.
					if (LetMoveDistance == 1)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 2)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 3)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 1f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 4)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 5)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 6)
					{
						moveSpeed = 0f;
						if (upAndDownMoveSpeed > 0f) { upAndDownMoveSpeed -= 2f * Time.deltaTime; }
						mybody.velocity = new Vector2 (-moveSpeed, -upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 7)
					{
						if (moveSpeed > 0f) { moveSpeed -= 1f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}
					else if (LetMoveDistance == 8)
					{
						if (moveSpeed > 0f) { moveSpeed -= 2f * Time.deltaTime; }
						upAndDownMoveSpeed = 0f;
						mybody.velocity = new Vector2 (-moveSpeed, upAndDownMoveSpeed);
					}

					// 設定綠球到達定位點，停止移動
					if (moveSpeed <= 0f && upAndDownMoveSpeed <= 0f)
					{
						ReturnToStandBy ();
					}
					else if (moveSpeed <= 0f && upAndDownMoveSpeed > 0f)
					{
						moveSpeed = 0f;
					}
					else if (moveSpeed > 0f && upAndDownMoveSpeed <= 0f)
					{
						upAndDownMoveSpeed = 0f;
					}
				}
			}
		}
		// 轉換角色動畫
		Animate ();
	}

	/// <summary>
	/// Maps an index 0 to 7 onto the positions 1 to 9 in ascending order, skipping distanceStatus.
	/// Indexes below the current position become index + 1 and the rest become index + 2. An index
	/// outside 0 to 7, or a position outside 1 to 9, leaves LetMoveDistance unchanged.
	/// </summary>
	private void RandomLetsMoveDistance(int randomNumber)
	{
		// Nothing lies below position 1, so every index shifts by two: 0 gives 2 and 7 gives 9.
		if (distanceStatus == 1)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 2; break;
			case 1: LetMoveDistance = 3; break;
			case 2: LetMoveDistance = 4; break;
			case 3: LetMoveDistance = 5; break;
			case 4: LetMoveDistance = 6; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 2)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 3; break;
			case 2: LetMoveDistance = 4; break;
			case 3: LetMoveDistance = 5; break;
			case 4: LetMoveDistance = 6; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 3)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 4; break;
			case 3: LetMoveDistance = 5; break;
			case 4: LetMoveDistance = 6; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 4)
		{
			// From position 4, the skip falls between indexes 2 and 3: 2 gives 3, then 3 jumps to
			// 5.
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 5; break;
			case 4: LetMoveDistance = 6; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 5)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 4; break;
			case 4: LetMoveDistance = 6; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 6)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 4; break;
			case 4: LetMoveDistance = 5; break;
			case 5: LetMoveDistance = 7; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 7)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 4; break;
			case 4: LetMoveDistance = 5; break;
			case 5: LetMoveDistance = 6; break;
			case 6: LetMoveDistance = 8; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 8)
		{
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 4; break;
			case 4: LetMoveDistance = 5; break;
			case 5: LetMoveDistance = 6; break;
			case 6: LetMoveDistance = 7; break;
			case 7: LetMoveDistance = 9; break;
			}
		}
		else if (distanceStatus == 9)
		{
			// Position 9 is the top of the range, so no index is skipped: 0 gives 1 through 7
			// gives 8.
			switch (randomNumber)
			{
			case 0: LetMoveDistance = 1; break;
			case 1: LetMoveDistance = 2; break;
			case 2: LetMoveDistance = 3; break;
			case 3: LetMoveDistance = 4; break;
			case 4: LetMoveDistance = 5; break;
			case 5: LetMoveDistance = 6; break;
			case 6: LetMoveDistance = 7; break;
			case 7: LetMoveDistance = 8; break;
			}
		}
	}

	/// <summary>
	/// Ends a move. Call it only once the move blocks see both speeds at or below zero.
	/// </summary>
	private void ReturnToStandBy()
	{
		// The destination becomes the current position, so the next move uses the block for this
		// spot, and RandomLetsMoveDistance excludes it.
		distanceStatus = LetMoveDistance;
		comeBackToStandBy = true;

		// Without restoring the speeds, the next move would start at zero and pass the arrival
		// test on its first frame.
		moveSpeed = originSpeed;
		upAndDownMoveSpeed = originUpAndDownMoveSpeed;

		// The standby branch never writes velocity, so the last small move velocity would persist
		// through the whole wait without this reset.
		mybody.velocity = new Vector2(0, 0);

		// 停止移動時，發射子彈
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode)
		{
			// Checked again on every arrival, so the shoot set follows the boss's current
			// crazyMode. The HP and wait changes from Start were applied only once.
			for (int i = 0; i < shootPointEX.Length; i++)
			{
				// One ballType03 per EX point, placed and rotated like that point's Transform.
				Instantiate(ballType03, shootPointEX[i].position, shootPointEX[i].rotation);
			}			
		}
		else
		{
			for (int i = 0; i < shootPoint.Length; i++)
			{
				// One ballType03 per normal shoot point. The volley fires at every arrival,
				// including the first.
				Instantiate(ballType03, shootPoint[i].position, shootPoint[i].rotation);
			}
		}		
	}
	
	/// <summary>
	/// Uses the same index mapping as RandomLetsMoveDistance but rewrites distanceStatus itself,
	/// leaving LetMoveDistance untouched. For example, distanceStatus 5 with index 4 becomes 6.
	/// </summary>
	private void RandomComeBackDistance(int randomNumber)
	{
		if (distanceStatus == 1)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 2; break;
			case 1: distanceStatus = 3; break;
			case 2: distanceStatus = 4; break;
			case 3: distanceStatus = 5; break;
			case 4: distanceStatus = 6; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 2)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 3; break;
			case 2: distanceStatus = 4; break;
			case 3: distanceStatus = 5; break;
			case 4: distanceStatus = 6; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 3)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 4; break;
			case 3: distanceStatus = 5; break;
			case 4: distanceStatus = 6; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 4)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 5; break;
			case 4: distanceStatus = 6; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 5)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 4; break;
			case 4: distanceStatus = 6; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 6)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 4; break;
			case 4: distanceStatus = 5; break;
			case 5: distanceStatus = 7; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 7)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 4; break;
			case 4: distanceStatus = 5; break;
			case 5: distanceStatus = 6; break;
			case 6: distanceStatus = 8; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 8)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 4; break;
			case 4: distanceStatus = 5; break;
			case 5: distanceStatus = 6; break;
			case 6: distanceStatus = 7; break;
			case 7: distanceStatus = 9; break;
			}
		}
		else if (distanceStatus == 9)
		{
			switch (randomNumber)
			{
			case 0: distanceStatus = 1; break;
			case 1: distanceStatus = 2; break;
			case 2: distanceStatus = 3; break;
			case 3: distanceStatus = 4; break;
			case 4: distanceStatus = 5; break;
			case 5: distanceStatus = 6; break;
			case 6: distanceStatus = 7; break;
			case 7: distanceStatus = 8; break;
			}
		}
	}

	// 轉換角色動畫
	private void Animate()
	{
		// Runs every frame, even on a death frame, so all animators always see the current
		// actionStatus.
		for (int i = 0; i < animators.Length; i++)
		{
			// Writes the Animator's integer parameter "ActionStatus". The controllers react to 0
			// for the stopped state and 1 for the moving state.
			animators[i].SetInteger("ActionStatus", actionStatus);
		}
	}
	
	// 被子彈打到扣血
	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// Hits count only while this object is tagged "Enemy". The damage comes from a BulletState
		// found in the scene by FindObjectOfType, not from a component on ifTouch. A collider
		// carries one tag, so at most one of these blocks matches per contact.
		if (tag == "Enemy" && ifTouch.tag == "Bullet" 
		    && FindObjectsOfType<BulletState>().Length >= 1)
		{
			// HP has no lower bound. For example, HP 5 hit for 8 becomes −3, and the next Update's
			// at-or-below-zero check destroys the ball.
			HP -= FindObjectOfType<BulletState>().BulletAtk;
			
			// Each hit adds one point, but only while a Player exists and has life above zero.
			if (FindObjectsOfType<Player>().Length >= 1
			    && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 1;
			}
		}
		// Same pattern for special shots, with damage read from an SP_BulletState in the scene.
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
		{
			HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
			
			if (FindObjectsOfType<Player>().Length >= 1 
			    && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 1;
			}
		}
		// Bomb contact subtracts boomATK from a BoomState found in the scene and credits the first
		// player.
		if (tag == "Enemy" && ifTouch.tag == "BOOM")
		{
			HP -= FindObjectOfType<BoomState>().boomATK;
			
			if (FindObjectsOfType<Player>().Length >= 1 
			    && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 1;
			}
		}
		
		// Second-player counterpart: damage comes from a BulletState2P and the point goes to
		// Player2P.
		if (tag == "Enemy" && ifTouch.tag == "Bullet2P" 
		    && FindObjectsOfType<BulletState2P>().Length >= 1)
		{
			HP -= FindObjectOfType<BulletState2P>().BulletAtk;
			
			if (FindObjectsOfType<Player2P>().Length >= 1
			    && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 1;
			}
		}
		// Second-player special shots, scored to Player2P under the same life check.
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
		{
			HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
			
			if (FindObjectsOfType<Player2P>().Length >= 1 
			    && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 1;
			}
		}
		// Second-player bomb, using BoomState2P's boomATK.
		if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
		{
			HP -= FindObjectOfType<BoomState2P>().boomATK;
			
			if (FindObjectsOfType<Player2P>().Length >= 1 
			    && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 1;
			}
		}
	}
}
