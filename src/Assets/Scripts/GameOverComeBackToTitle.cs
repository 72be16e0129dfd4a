/*
 * Runs the game-over screen: after a six-second wait it either shows a two-row menu or, with no
 * continues left, goes straight to the FinishResult scene. Start copies the run settings from the
 * persistent DontDestroyPlayerSelected object and schedules TurnBackToTitleScreen. That call
 * unlocks input in Update, where the arrow keys move a cursor and Return either spends a continue
 * through ContinueStage or ends the run. ContinueStage refills player life from the difficulty and
 * unlock level, then loads the scene for the next stage transition.
 */
using UnityEngine;

public class GameOverComeBackToTitle : MonoBehaviour
{
	/// <summary>
	/// Stays false until TurnBackToTitleScreen runs, so key presses during the first six seconds
	/// are ignored.
	/// </summary>
	private bool canControl;
	/// <summary>
	/// Cursor row: 0 is the continue row, 1 the finish row.
	/// </summary>
	private int nowPosition;
	
	/// <summary>
	/// Local copies of the persistent settings. If no DontDestroyPlayerSelected exists they stay 0,
	/// which sends the screen straight to FinishResult.
	/// </summary>
	private int continuePoint;
	private int completeStage;
	private int difficultyStatus;
	private int isSecretComplete;
	private int select;
	
	/// <summary>
	/// Element 0 is the cursor, moved to the height of element 1 or 2; every element is switched on
	/// when the menu appears.
	/// </summary>
	public GameObject[] activeChooseItem;
	
	// Use this for initialization
	private void Start ()
	{
		canControl = false;
		nowPosition = 0;
		
		// Pausing and the play-time count are turned off on the persistent object while this
		// screen is up.
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			FindObjectOfType<DontDestroyPlayerSelected> ().canPause = false;
			FindObjectOfType<DontDestroyPlayerSelected> ().startCountPlayTime = false;
			
			continuePoint = FindObjectOfType<DontDestroyPlayerSelected> ().continuePoint;
			completeStage = FindObjectOfType<DontDestroyPlayerSelected> ().completeStage;
			difficultyStatus = FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus;
			isSecretComplete = FindObjectOfType<DontDestroyPlayerSelected> ().isSecretComplete;
			select = FindObjectOfType<DontDestroyPlayerSelected> ().selected;
		}
		
		Invoke ("TurnBackToTitleScreen", 6f);
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (canControl) {
			if (Input.GetKeyDown (KeyCode.DownArrow)) {
				if (nowPosition == 0) {
					nowPosition = 1;
					// Down only moves from row 0; the cursor keeps its x and takes the y of
					// element 2.
					activeChooseItem [0].transform.position = new Vector2 (activeChooseItem [0].transform.position.x, activeChooseItem [2].transform.position.y);
				}
			} else if (Input.GetKeyDown (KeyCode.UpArrow)) {
				nowPosition = 0;
				activeChooseItem [0].transform.position = new Vector2 (activeChooseItem [0].transform.position.x, activeChooseItem [1].transform.position.y);
			}
			
			if (Input.GetKeyDown (KeyCode.Return)) {
				// Continuing needs a point left; with 0 points, Return on row 0 does nothing.
				if (nowPosition == 0 && continuePoint > 0) {
					ContinueStage ();
				} else if (nowPosition == 1) {
					// The player objects are destroyed before leaving, so they are not carried
					// into the result scene.
					if (FindObjectsOfType<Player> ().Length >= 1) {
						Destroy (FindObjectOfType<Player> ().gameObject);
					}
					if (FindObjectsOfType<Player2P> ().Length >= 1) {
						Destroy (FindObjectOfType<Player2P> ().gameObject);
					}
					Application.LoadLevel ("FinishResult");
				}
			}
		}
	}
	
	private void TurnBackToTitleScreen ()
	{
		for (int a=0; a<activeChooseItem.Length; a++) {
			activeChooseItem [a].active = true;
		}
		// With continues left the menu waits for input; otherwise the same cleanup as choosing
		// finish runs at once.
		if (continuePoint > 0) {
			canControl = true;
		} else if (continuePoint <= 0) {
			if (FindObjectsOfType<Player> ().Length >= 1) {
				Destroy (FindObjectOfType<Player> ().gameObject);
			}
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				Destroy (FindObjectOfType<Player2P> ().gameObject);
			}
			Application.LoadLevel ("FinishResult");
		}
	}
	
	private void ContinueStage ()
	{
		// The local copy and the persistent count both drop by one. For example, 1 becomes 0, and
		// the next game over then skips the menu.
		continuePoint--;
		FindObjectOfType<DontDestroyPlayerSelected> ().continuePoint--;
		
		if (FindObjectsOfType<Player> ().Length >= 1) {
			FindObjectOfType<Player> ().ForContinueUse ();
		}
		if (FindObjectsOfType<Player2P> ().Length >= 1) {
			FindObjectOfType<Player2P> ().ForContinueUse ();
		}
		
		// Life is refilled by difficulty 0 to 3 and, for difficulties 0 to 2, by isSecretComplete
		// 0 to 2. For example, difficulty 1 with isSecretComplete 2 gives 100. Difficulty 3 always
		// gives 15, and unmatched values leave life as it is.
		if (difficultyStatus == 0) {
			if (isSecretComplete == 0) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 20;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 20;
				}
			} else if (isSecretComplete == 1) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 100;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 100;
				}
			} else if (isSecretComplete == 2) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 200;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 200;
				}
			}
		} else if (difficultyStatus == 1) {
			if (isSecretComplete == 0) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 10;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 10;
				}
			} else if (isSecretComplete == 1) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 50;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 50;
				}
			} else if (isSecretComplete == 2) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 100;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 100;
				}
			}
		} else if (difficultyStatus == 2) {
			if (isSecretComplete == 0) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 5;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 5;
				}
			} else if (isSecretComplete == 1) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 30;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 30;
				}
			} else if (isSecretComplete == 2) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					FindObjectOfType<Player> ().life = 60;
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					FindObjectOfType<Player2P> ().life = 60;
				}
			}
		} else if (difficultyStatus == 3) {
			if (FindObjectsOfType<Player> ().Length >= 1) {
				FindObjectOfType<Player> ().life = 15;
			}
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				FindObjectOfType<Player2P> ().life = 15;
			}
		}
		
		// completeStage picks the transition scene to load. Only stage 0 branches on select and
		// destroys the players first; stages 1 to 7 load with the players left in place. Values
		// outside 0 to 7 load nothing.
		if (completeStage == 0) {
			if (select == 0) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					Destroy (FindObjectOfType<Player> ().gameObject);
				}
				Application.LoadLevel ("Change0To1");
			} else if (select == 1) {
				if (FindObjectsOfType<Player> ().Length >= 1) {
					Destroy (FindObjectOfType<Player> ().gameObject);
				}
				if (FindObjectsOfType<Player2P> ().Length >= 1) {
					Destroy (FindObjectOfType<Player2P> ().gameObject);
				}
				Application.LoadLevel ("Change0To1_2Play");
			}
		} else if (completeStage == 1) {
			Application.LoadLevel ("Change1To2");
		} else if (completeStage == 2) {
			Application.LoadLevel ("Change2To3");
		} else if (completeStage == 3) {
			Application.LoadLevel ("Change3To4");
		} else if (completeStage == 4) {
			Application.LoadLevel ("Change4To5");
		} else if (completeStage == 5) {
			Application.LoadLevel ("Change5To6");
		} else if (completeStage == 6) {
			Application.LoadLevel ("Change6To7");
		} else if (completeStage == 7) {
			Application.LoadLevel ("Change7To8");
		}
	}
} // End of class
