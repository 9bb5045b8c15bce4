/*
 * Runs the thistle stage. Awake builds pools for six thistle kinds and prewarms each with three
 * instances; on enable the stage resets and places a score pickup and one thistle. After GameStart
 * the score counts elapsed seconds, and Update picks a stage by score. That stage sets difficulty
 * statics and spawns thistles while the live count Thistle_num, kept by Thistle_All, is below a
 * cap of 2 or 3. Thistle_Appear turns an area and kind into a spawn position and pool.
 */
using UnityEngine;

public class ThistleCtrl : MonoBehaviour 
{
	/// <summary>
	/// These statics pass settings to each Thistle_All as it spawns: the kind, the difficulty level
	/// and the live count.
	/// </summary>
	public static int  Thistle_num, Thistle_Style, Thistle_LV, P_direction;
	public static float Thistle_score;
	public GameObject Player, PlayerCtrl, Thistle_6;
	public Thistle_All Thistle1;
	public Thistle_All Thistle2;
	public Thistle_All Thistle3;
	public Thistle_All Thistle4;
	public Thistle_All Thistle5;
	public Thistle_All Thistle6;
	public Score score;
	public tk2dTextMesh Thistle_scoreT;
	Vector3 Thistle_P;
	int Coin_CloverX;
	bool bo_start;

	void Awake()
	{
		// With style 0, the warm-up spawns below count themselves in and out and recycle after 0.2
		// seconds, so they only fill the pools.
		Thistle_Style = 0;
		Thistle1.CreatePool();
		Thistle2.CreatePool();
		Thistle3.CreatePool();
		Thistle4.CreatePool();
		Thistle5.CreatePool();
		Thistle6.CreatePool();

		iTween.Init(Thistle_6);
		for(int a = 0; a < 3; a++)
		{
			Thistle1.Spawn(new Vector3(10f,10f,10f));
			Thistle2.Spawn(new Vector3(10f,10f,10f));
			Thistle3.Spawn(new Vector3(10f,10f,10f));
			Thistle4.Spawn(new Vector3(10f,10f,10f));
			Thistle5.Spawn(new Vector3(10f,10f,10f));
			Thistle6.Spawn(new Vector3(10f,10f,10f));
		}
		Thistle_num = 0;
	}

	//初始化
	void Date_Initial()
	{
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Thistle;
		PlayerCtrl.SetActive(true);
		bo_start = false;
		Player.transform.position = new Vector3(-2f, 0.2f, 0.00001f);
		Thistle_6.transform.position = new Vector3(-2f, 0f,0f);
		Thistle_LV = 1;
		Coin_CloverX = 4;
		Thistle_score = 0;
		Thistle_scoreT.text = "0";
		Thistle_num = 0;
	}

	void Date_Up()
	{
		if(bo_start)
		{
			// The score is time survived: at 60 frames per second each frame adds about 0.0167,
			// and the display shows whole seconds.
			Thistle_score += Time.deltaTime;	
			Thistle_scoreT.text = ((int)Thistle_score).ToString();
		}
	}

	//物件生成後的初始化
	void OnEnable()
	{
		GameEventManager.Appear_Score += Appear_Score;
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		Date_Initial();
		Appear_Score();
		Thistle_Appear(2,4);
	}

	//物件回收前的初始化
	void OnDisable()
	{
		GameEventManager.Appear_Score -= Appear_Score;
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		iTween.Stop(Thistle_6);
	}

	void Appear_Score()
	{
		// Coin_CloverX starts at 4 on each enable, so the first pickup appears at x −4 and later
		// ones alternate sides.
		Coin_CloverX *= -1;
		float Clover_y = Random.Range(-1.6f,2.6f);
		score.Spawn(new Vector3(Coin_CloverX, Clover_y, 0f));
	}

	void GameStart()
	{
		bo_start = true;
		// Slides Thistle_6 down 4 units at speed 1, taking about four seconds.
		iTween.MoveAdd(
			Thistle_6, 
			iTween.Hash(
				"y", -4,
				"speed", 1,
				"easetype", iTween.EaseType.linear)
			);
	}

	void GameOver()
	{
		bo_start = false;
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
	}

	//遊戲流程
	void Update () 
	{
		Date_Up();
		if(bo_start)
		{
			// Stage thresholds in seconds are 15, 30, 50, 70, 100 and 130, with Stage7 from 130
			// on.
			if(Thistle_score < 15f)
			{
				Stage1();
			}
			else if(Thistle_score < 30f)
			{
				Stage2();
			}
			else if(Thistle_score < 50f)
			{
				Stage3();
			}
			else if(Thistle_score < 70f)
			{
				Stage4();
			}
			else if(Thistle_score < 100f)
			{
				Stage5();
			}
			else if(Thistle_score < 130f)
			{
				Stage6();
			}
			else
			{
				Stage7();
			}
		}
	}

	void Stage1()
	{
		Thistle_LV = 1;
		Thistle_left.ThornL_n = 3;
		Thistle_right.ThornR_n = 3;
		if(Thistle_num < 2)
		{
			// The style expression gives 4 or 5 minus 0 or 3, so the stages only produce kinds 1,
			// 2, 4 and 5, each about a quarter of the time; the area is 0 to 5.
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage2()
	{
		Thistle_LV = 1;
		// Random.Range on ints excludes the upper bound, so this gives 3 or 4.
		Thistle_left.ThornL_n = Random.Range(3, 5);
		Thistle_right.ThornR_n = Random.Range(3, 5);
		if(Thistle_num < 3)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage3()
	{
		Thistle_LV = 2;
		Thistle_left.ThornL_n = 4;
		Thistle_right.ThornR_n = 4;
		if(Thistle_num < 2)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage4()
	{
		Thistle_LV = 2;
		Thistle_left.ThornL_n = Random.Range(4, 6);
		Thistle_right.ThornR_n = Random.Range(4, 6);
		if(Thistle_num < 3)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage5()
	{
		Thistle_LV = 3;
		Thistle_left.ThornL_n = 5;
		Thistle_right.ThornR_n = 5;
		if(Thistle_num < 2)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage6()
	{
		Thistle_LV = 3;
		Thistle_left.ThornL_n = Random.Range(5, 7);
		Thistle_right.ThornR_n = 5;
		if(Thistle_num < 3)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	void Stage7()
	{
		Thistle_LV = 1;
		Thistle_left.ThornL_n = 6;
		Thistle_right.ThornR_n = 5;
		if(Thistle_num < 3)
		{
			Thistle_Appear(Random.Range(0, 6),Random.Range(4, 6) - 3*Random.Range(0, 2));
		}
	}

	//依產生位置和種類挑選id
	void Thistle_Appear(int area,int style)
	{        
		// Set before spawning because the new Thistle_All reads it in its OnEnable.
		Thistle_Style = style; 
		// Areas 0–2 are the top row at y 4 and areas 3–5 the bottom row at y −4, each a third of
		// the width between x −3 and 3.
		switch(area)
		{
		case 0:
			Thistle_P = new Vector3(Random.Range(-3f, -1f), 4f, 0f);
			break;
		case 1:
			Thistle_P = new Vector3(Random.Range(-1f, 1f), 4f, 0f);
			break;
		case 2:
			Thistle_P = new Vector3(Random.Range(1f, 3f), 4f, 0f);
			break;
		case 3:
			Thistle_P = new Vector3(Random.Range(-3f, -1f), -4f, 0f);
			break;
		case 4:
			Thistle_P = new Vector3(Random.Range(-1f, 1f), -4f, 0f);
			break;
		case 5:
			Thistle_P = new Vector3(Random.Range(1f, 3f), -4f, 0f);
			break;
		}

		switch(style)
		{
		case 1:
			Thistle1.Spawn(Thistle_P);
			break;
		case 2:
			Thistle2.Spawn(Thistle_P);
			break;
		case 3:
			Thistle3.Spawn(Thistle_P);
			break;
		case 4:
			Thistle4.Spawn(Thistle_P);
			break;
		case 5:
			// Kind 5 starts further out, at y 7 or −7, keeping its column and side.
			Thistle_P = new Vector3(Thistle_P.x, (Thistle_P.y > 0)? 7 : -7, 0f);
			Thistle5.Spawn(Thistle_P);
			break;
		case 6:
			Thistle6.Spawn(Thistle_P);
			break;
		}

	}
}
