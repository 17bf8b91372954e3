/*
 * Holds the puzzle board as Define.Gimmick grids and builds the matching scene objects. Awake
 * fills _StageSource from the stage asset and _HintSource from its hints, then InitStage,
 * InitPutPanel and CreateStage build the board. _StageSource never changes after loading;
 * _PutSource records only the parts the player placed, with Invalid marking empty cells; _Stage is
 * the live grid that play changes and that CreateStage rebuilds from _StageSource plus an optional
 * overlay. ResetStage clears placed parts. Restore rebuilds the base board, then lays the placed
 * parts back on top. CreateHint lays the hint cells on top instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageManager : Singleton<StageManager>
{
	// 現在のステージ番号
	public int StageNo;
	// ステージ初期情報
	private Define.Gimmick[,] _StageSource;
	// パーツ以外の初期情報
	private Define.Gimmick[,] _PutSource;
	// ヒントの初期情報
	private Define.Gimmick[,] _HintSource;
	// 現在のステージ情報
	private Define.Gimmick[,] _Stage;

	// スイッチ保持
	private List<SwitchData> _Switch;
	// 透過ブロック保持
	private List<TransparentData> _Transparent;


	// 次のステージでの指定番号データ
	public static int StageNoNext = -1;
	// スタンプ専用ステージ化
	public bool IsStamp { get; set; }
	// 爆弾キューブ化
	public bool IsBombCube { get; set; }

	// Use this for initialization
	void Awake ()
	{
		// ステージデータを取得できていたら置き換える
		if(StageNoNext != -1) this.StageNo = StageNoNext;

		// ステージデータ初期化
		_StageSource = new Define.Gimmick[Define.FLOOR_Y, Define.FLOOR_X];
		// Invalid marks a cell with no hint, so CreateStage skips it when the grid is used as an
		// overlay.
		_HintSource = new Define.Gimmick[Define.FLOOR_Y, Define.FLOOR_X];
		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				_StageSource[y, x]	= Define.Gimmick.Normal;
				_HintSource[y, x]	= Define.Gimmick.Invalid;
			}
		}

		// ステージデータ読み込み
		StageAsset asset = Resources.Load<StageAsset>(string.Format("Stage/stage{0}", StageNo));
		// Resources.Load returns null when no asset exists for this number, which sends control to
		// the branch that falls back to stage 0.
		if(asset != null) {
			// 通常ステージ
			for(int y = 0; y < Define.FLOOR_Y; y++) {
				for(int x = 0; x < Define.FLOOR_X; x++) {
					// Floor is a flat array in row-major order: with FLOOR_X of 8, cell (x 3, y 2)
					// is entry 19.
					_StageSource[y, x] = asset.Data.Floor[y * Define.FLOOR_X + x].Type;
				}
			}
			// A stage is stamp-only when it has stamp panels to place.
			IsStamp		= (asset.Data.Panel[(int)Define.Panel.Stamp].num > 0);
			// CreateStage can overwrite this value when it finds a start cell.
			IsBombCube	= asset.Data.IsBombCube;

			// パネルデータ読み込み
			PanelManager.Instance.Panel = (StageAsset.PanelData[])asset.Data.Panel.Clone();
		}
		else {
			// なかったら最初のステージに
			StageNo = 0;
			// The stage 0 asset is used without a null check, so it has to exist.
			asset = Resources.Load<StageAsset>(string.Format("Stage/stage{0}", StageNo));

			// 通常ステージ
			for(int y = 0; y < Define.FLOOR_Y; y++) {
				for(int x = 0; x < Define.FLOOR_X; x++) {
					_StageSource[y, x] = asset.Data.Floor[y * Define.FLOOR_X + x].Type;
				}
			}
			IsStamp = (asset.Data.Panel[(int)Define.Panel.Stamp].num > 0);
			IsBombCube = asset.Data.IsBombCube;

			// パネルデータ読み込み
			PanelManager.Instance.Panel = (StageAsset.PanelData[])asset.Data.Panel.Clone();
		}

		// ヒント
		foreach(StageAsset.HintData h in asset.Data.Hint) {
			// This runs after either branch, so hints come from whichever asset was loaded; a
			// later hint at the same position replaces an earlier one.
			_HintSource[h.Pos.Y, h.Pos.X] = h.Type;
		}

		// ステージ作成
		InitStage();
		// Must run after InitStage and before CreateStage: CreateStage marks floors occupied, and
		// InitPutPanel resets every floor to unoccupied.
		InitPutPanel();
		CreateStage();
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/**
	 * ギミック取得
	 * @param pos 取得する床の座標
	 * @return ギミック
	 */
	public Define.Gimmick GetGimmick(Position pos)
	{
		// Positions off the board read as None, the same value as a missing floor, so callers can
		// treat both the same way.
		if(!pos.IsValid()) return Define.Gimmick.None;
		return _Stage[pos.Y, pos.X];
	}

	/**
	 * 指定した位置の床が落とし穴か
	 * @param pos 座標
	 * @return trueで落とし穴
	 */
	public bool IsFallFloor(Position pos)
	{
		if(!pos.IsValid()) return false;
		// Reads the loaded layout rather than _Stage, so it still reports true after FloorFall has
		// turned the cell into None or a part has been placed on it.
		return (_StageSource[pos.Y, pos.X] == Define.Gimmick.Fall);
	}

	/**
	 * パーツが置いてあるかどうか
	 * @param pos 取得する床の座標
	 * @return 置いてあるならtrue
	 */
	public bool IsPutPanel(Position pos)
	{
		// Only placeable parts count as placed. Start, Goal, Switch and other fixed cells return
		// false.
		switch(_Stage[pos.Y, pos.X]) {
		// ギミックが置いてあるなら
		case Define.Gimmick.ConveyorUp:
		case Define.Gimmick.ConveyorRight:
		case Define.Gimmick.ConveyorDown:
		case Define.Gimmick.ConveyorLeft:
		case Define.Gimmick.ArrowUp:
		case Define.Gimmick.ArrowRight:
		case Define.Gimmick.ArrowDown:
		case Define.Gimmick.ArrowLeft:
		case Define.Gimmick.Warp:
		case Define.Gimmick.TurnRight:
		case Define.Gimmick.GhostUp:
		case Define.Gimmick.GhostRight:
		case Define.Gimmick.GhostDown:
		case Define.Gimmick.GhostLeft:
		case Define.Gimmick.Stamp:
			return true;
		default:
			return false;
		}
	}

	/**
	 * ステージ状態初期化
	 */
	public void InitStage()
	{
		// 床初期化
		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				// Floors hidden by an earlier build, for None, Fall or Transparent cells, are
				// shown again here before CreateStage hides the ones it needs.
				GameObject obj = GetFloorObject(new Position(x, y));
				obj.SetActive(true);
			}
		}

		// 置いてあるものを削除
		GameObject list = GameObject.Find("stage/set");
		for(int i = 0; i < list.transform.childCount; i++) {
			// Everything built by CreateStage sits under stage/set, so this removes every part,
			// start, goal and block from the last build.
			DestroyObject(list.transform.GetChild(i).gameObject);
		}
		GameObject[] cubes = GameObject.FindGameObjectsWithTag(Define.Tag.Cube.ToString());
		foreach(GameObject obj in cubes) {
			DestroyObject(obj);
		}

		// スイッチ、透過ブロックリストをリセット
		_Switch = new List<SwitchData>();
		// New lists are needed because CreateStage adds to them, and a rebuild would otherwise
		// keep stale entries.
		_Transparent = new List<TransparentData>();
	}

	/**
	 * ステージパーツ初期化
	 */
	private void InitPutPanel()
	{
		// 床情報初期化
		_PutSource = new Define.Gimmick[Define.FLOOR_Y, Define.FLOOR_X];
		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				_PutSource[y, x] = Define.Gimmick.Invalid;
				// Resets each floor's occupied state along with the grid, so no floor stays marked
				// from an earlier attempt.
				ChangeFloorState(new Position(x, y), false);
			}
		}
	}

	/**
	 * ステージデータ作成
	 * @param src 作成用
	 */
	private void CreateStage(Define.Gimmick[,] src = null)
	{
		// パーツ情報初期化
		_Stage = new Define.Gimmick[Define.FLOOR_Y, Define.FLOOR_X];
		// The live grid always starts again from the loaded layout, so anything written into
		// _Stage during play, such as released transparent blocks or fallen floors, is undone.
		_Stage = (Define.Gimmick[,])_StageSource.Clone();

		GameObject list = GameObject.Find("stage/set");
		GameObject prefabStart			= Resources.Load<GameObject>(Define.PATH_PREFAB_START);
		GameObject prefabGoal			= Resources.Load<GameObject>(Define.PATH_PREFAB_GOAL);
		GameObject prefabGoalStamp		= Resources.Load<GameObject>(Define.PATH_PREFAB_GOAL_STAMP);
		GameObject prefabArrow			= Resources.Load<GameObject>(Define.PATH_PREFAB_ARROW);
		GameObject prefabConveyor		= Resources.Load<GameObject>(Define.PATH_PREFAB_CONVEYOR);
		GameObject prefabTurnRight		= Resources.Load<GameObject>(Define.PATH_PREFAB_TURN_RIGHT);
		GameObject prefabSwitch			= Resources.Load<GameObject>(Define.PATH_PREFAB_SWITCH);
		GameObject prefabWarp			= Resources.Load<GameObject>(Define.PATH_PREFAB_WARP);
		GameObject prefabDontPut		= Resources.Load<GameObject>(Define.PATH_PREFAB_DONTPUT);
		GameObject prefabGhost			= Resources.Load<GameObject>(Define.PATH_PREFAB_GHOST);
		GameObject prefabStamp			= Resources.Load<GameObject>(Define.PATH_PREFAB_STAMP);
		GameObject prefabFall			= Resources.Load<GameObject>(Define.PATH_PREFAB_FALL);
		GameObject prefabTransparent	= Resources.Load<GameObject>(Define.PATH_PREFAB_TRANSPARENT);

		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				// 床IDを格納
				if(src != null) {
					// When an overlay is given, only its non-Invalid cells are written and built;
					// all other cells keep the objects from the earlier base build and get no new
					// ones.
					if(src[y, x] == Define.Gimmick.Invalid) continue;
					_Stage[y, x] = src[y, x];
				}
				Position pos = new Position(x, y);

				// 床取得
				GameObject floor = GetFloorObject(pos);

				// パーツ追加
				Vector3 v = new Vector3(x, 0.0f, y);
				switch(_Stage[y, x]) {
				case Define.Gimmick.TurnRight:
					GameObject obj = Instantiate(prefabTurnRight, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					// Registers the new object with PanelManager under its part type, so placed
					// and preset parts are tracked in the same place.
					PanelManager.Instance.PutObject((int)Define.Panel.TurnRight, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.ArrowUp:
				case Define.Gimmick.ArrowRight:
				case Define.Gimmick.ArrowDown:
				case Define.Gimmick.ArrowLeft:
					obj = Instantiate(prefabArrow, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					// The child turns by the offset from ArrowUp times 90 degrees about the Y
					// axis: an offset of 2 gives 180.
					obj.transform.GetChild(0).rotation = Quaternion.AngleAxis((_Stage[y, x] - Define.Gimmick.ArrowUp) * 90.0f, Vector3.up);
					PanelManager.Instance.PutObject((int)Define.Panel.Arrow, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.Goal:
					GameObject goal;
					if(IsStamp) {
						// Stamp stages use a different goal model.
						goal = Instantiate(prefabGoalStamp, v, Quaternion.identity) as GameObject;
					}
					else {
						goal = Instantiate(prefabGoal, v, Quaternion.identity) as GameObject;
					}
					goal.transform.parent = list.transform;
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.DontPut:
					GameObject ng = Instantiate(prefabDontPut, v, Quaternion.identity) as GameObject;
					ng.transform.parent = list.transform;
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.Normal:
					break;

				case Define.Gimmick.Transparent:
					// 床を見えなくする
					floor.SetActive(false);
					GameObject tra = Instantiate(prefabTransparent, v, Quaternion.identity) as GameObject;
					tra.transform.parent = list.transform;
					// Kept so Switch can find these cells and remove their block objects once
					// every switch is on.
					_Transparent.Add(new TransparentData(tra, new Position(x, y)));
					break;

				case Define.Gimmick.Switch:
					GameObject swi = Instantiate(prefabSwitch, v, Quaternion.identity) as GameObject;
					swi.transform.parent = list.transform;
					SwitchData sw = new SwitchData(x, y);
					// The Animator is expected two levels down in the switch prefab; Switch drives
					// its IsOn flag.
					sw.Anim = swi.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
					_Switch.Add(sw);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.ConveyorUp:
				case Define.Gimmick.ConveyorRight:
				case Define.Gimmick.ConveyorDown:
				case Define.Gimmick.ConveyorLeft:
					obj = Instantiate(prefabConveyor, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					obj.transform.GetChild(0).rotation = Quaternion.AngleAxis((_Stage[y, x] - Define.Gimmick.ConveyorUp) * 90.0f, Vector3.up);
					PanelManager.Instance.PutObject((int)Define.Panel.Conveyor, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.Warp:
					obj = Instantiate(prefabWarp, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					PanelManager.Instance.PutObject((int)Define.Panel.Warp, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.GhostUp:
				case Define.Gimmick.GhostRight:
				case Define.Gimmick.GhostDown:
				case Define.Gimmick.GhostLeft:
					obj = Instantiate(prefabGhost, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					obj.transform.GetChild(0).rotation = Quaternion.AngleAxis((_Stage[y, x] - Define.Gimmick.GhostUp) * 90.0f, Vector3.up);
					PanelManager.Instance.PutObject((int)Define.Panel.Ghost, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.Stamp:
					obj = Instantiate(prefabStamp, v, Quaternion.identity) as GameObject;
					obj.transform.parent = list.transform;
					PanelManager.Instance.PutObject((int)Define.Panel.Stamp, pos, obj);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.StartUp:
				case Define.Gimmick.StartRight:
				case Define.Gimmick.StartDown:
				case Define.Gimmick.StartLeft:
					// The start cell type decides the cube kind, so it takes precedence over the
					// flag read from the asset in Awake.
					IsBombCube = false;
					GameObject start = Instantiate(prefabStart, v, Quaternion.identity) as GameObject;
					start.transform.parent = list.transform;
					start.transform.GetChild(0).rotation = Quaternion.AngleAxis((_Stage[y, x] - Define.Gimmick.StartUp) * 90.0f, Vector3.up);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.StartBombUp:
				case Define.Gimmick.StartBombRight:
				case Define.Gimmick.StartBombDown:
				case Define.Gimmick.StartBombLeft:
					IsBombCube = true;
					GameObject startBomb = Instantiate(prefabStart, v, Quaternion.identity) as GameObject;
					startBomb.transform.parent = list.transform;
					startBomb.transform.GetChild(0).rotation = Quaternion.AngleAxis((_Stage[y, x] - Define.Gimmick.StartBombUp) * 90.0f, Vector3.up);
					ChangeFloorState(floor, true);
					break;

				case Define.Gimmick.None:
					// 床を見えなくする
					floor.SetActive(false);
					break;

				case Define.Gimmick.Fall:
					// 床を見えなくする
					floor.SetActive(false);
					GameObject fallFloor = Instantiate(prefabFall, v, Quaternion.identity) as GameObject;
					fallFloor.transform.parent = list.transform;
					// The fall object carries its own position so FloorFall can find it later by
					// comparing positions.
					fallFloor.GetComponent<FloorFall>().Pos = new Position(x, y);
					break;
				}
			}
		}
	}

	/**
	 * 指定した位置の床情報取得
	 * @param pos 位置
	 * @return 床オブジェクト
	 */
	private GameObject GetFloorObject(Position pos)
	{
		// Floors are found by name, by row then column, for example stage/floor/f2/floor3 for x 3,
		// y 2.
		return GameObject.Find(string.Format("stage/floor/f{0}/floor{1}", pos.Y, pos.X));
	}

	/**
	 * スイッチ処理
	 * @param pos スイッチの位置
	 */
	public void Switch(Position pos)
	{
		// スイッチON
		foreach(SwitchData sw in _Switch) {
			// Only the first switch at this position that is still off is turned on; pressing a
			// switch that is already on changes nothing.
			if(sw.IsOn || sw.Pos != pos) continue;

			// スイッチオン
			sw.IsOn = true;
			sw.Anim.SetBool("IsOn", true);
			break;
		}

		// 今あるスイッチを全部押したかどうかのチェック
		foreach(SwitchData sw in _Switch) {
			// Any switch still off stops the method here. With no switches at all the loop finds
			// none off, and the blocks are released.
			if(!sw.IsOn) return;
		}

		// 透過ブロック解除
		foreach(TransparentData t in _Transparent) {
			Position pos2 = t.Pos;
			// Cells already released or rebuilt as something else are skipped.
			if(_Stage[pos2.Y, pos2.X] != Define.Gimmick.Transparent) continue;
			_Stage[pos2.Y, pos2.X] = Define.Gimmick.Normal;

			// 床をだす
			GameObject floor = GetFloorObject(pos2);
			// The floor under the block becomes visible and the cell turns Normal, so it can be
			// walked on and built on.
			floor.SetActive(true);

			// アニメ
			t.Appear();
		}
	}

	/**
	 * スタートの位置と向き取得
	 * @param pos 位置取得用
	 * @param dir 向き取得用
	 */
	public void GetStart(out Position pos, out Define.Direction dir)
	{
		pos = new Position();
		dir = Define.Direction.Up;
		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				switch(_Stage[y, x]) {
				case Define.Gimmick.StartUp:
				case Define.Gimmick.StartRight:
				case Define.Gimmick.StartDown:
				case Define.Gimmick.StartLeft:
					pos.X = x;
					pos.Y = y;
					// The direction is the offset from StartUp: StartDown, 2 past StartUp, gives
					// Direction value 2. The scan does not stop, so a later start cell replaces an
					// earlier one.
					dir = (Define.Direction)(_Stage[y, x] - Define.Gimmick.StartUp);
					break;
				case Define.Gimmick.StartBombUp:
				case Define.Gimmick.StartBombRight:
				case Define.Gimmick.StartBombDown:
				case Define.Gimmick.StartBombLeft:
					pos.X = x;
					pos.Y = y;
					dir = (Define.Direction)(_Stage[y, x] - Define.Gimmick.StartBombUp);
					break;
				}
			}
		}
	}

	/**
	 * 今ワープにいるので、もう一方のワープ位置取得
	 * @param pos 自分自身なら
	 * @return ワープオブジェクトの位置
	 */
	public Position GetWarpPos(Position pos)
	{
		Position warp = new Position(-1, -1);
		for(int y = 0; y < Define.FLOOR_Y; y++) {
			for(int x = 0; x < Define.FLOOR_X; x++) {
				//ワープ見つけた
				if(_Stage[y, x] == Define.Gimmick.Warp) {
					// 自分じゃない
					if(pos.X != x || pos.Y != y) {
						// 見つけたので返す
						warp.X = x;
						warp.Y = y;
						// The break only leaves the x loop, so later rows are still scanned. With
						// two Warp cells this returns the one that is not pos, and (-1, -1) when
						// there is none.
						break;
					}
				}
			}
		}
		return warp;
	}

	public Define.Direction GetDirGhost(Position pos)
	{
		// Works only when the cell holds a ghost part, because the direction is the offset from
		// GhostUp.
		return (Define.Direction)(_Stage[pos.Y, pos.X] - Define.Gimmick.GhostUp);
	}

	/**
	 * キューブ落下
	 */
	public void FloorFall(Position pos)
	{
		// 落とし穴なら
		if(_Stage[pos.Y, pos.X] == Define.Gimmick.Fall) {
			GameObject[] fallFloors = GameObject.FindGameObjectsWithTag(Define.Tag.FloorFall.ToString());
			foreach(GameObject obj in fallFloors) {
				if(obj.GetComponent<FloorFall>().Pos != pos) continue;
				// The matching fall object is told to play its fall, and the cell becomes None, so
				// GetGimmick reads it as a gap.
				obj.SendMessage("SendMessageFall");
				_Stage[pos.Y, pos.X] = Define.Gimmick.None;
				break;
			}
		}
		else if(_Stage[pos.Y, pos.X] != Define.Gimmick.None) {
			// 元から落とし穴なら
			if(_StageSource[pos.Y, pos.X] == Define.Gimmick.Fall) {
				// A part placed over a fall floor is removed by restoring Fall in the live grid
				// and hiding the part's object below. The fall object itself stays, so the next
				// call drops it.
				_Stage[pos.Y, pos.X] = Define.Gimmick.Fall;

				GameObject list = GameObject.Find("stage/set");
				for(int i = 0; i < list.transform.childCount; i++) {
					Transform obj = list.transform.GetChild(i);
					Vector3 v = obj.position;
					// Objects are matched by their world position cut to an int, which works
					// because CreateStage places each one at (x, 0, y).
					if((int)v.x == pos.X && (int)v.z == pos.Y) {
						if(!obj.gameObject.tag.Equals(Define.Tag.FloorFall.ToString())) {
							obj.gameObject.SetActive(false);
							break;
						}
					}
				}
			}
		}
	}

	/**
	 * ステージスタート時からリセット
	 */
	public void ResetStage()
	{
		InitStage();
		InitPutPanel();
		// Calling InitPutPanel empties _PutSource, so the rebuild contains only the loaded layout,
		// with no placed parts.
		CreateStage();
	}

	/**
	 * パーツを置いてある状態で再回転
	 */
	public void Restore()
	{
		InitStage();
		CreateStage();
		// The second build starts from the loaded layout again, then lays the placed parts over it
		// and creates only their objects, so they come back without copies of the base objects.
		CreateStage(_PutSource);
	}

	/**
	 * パーツを置けるかどうか
	 * @param pos 置きたい場所
	 * @return 置けるならtrue
	 */
	public bool CanPutPanel(Position pos)
	{
		if(!pos.IsValid()) return false;

		switch(_Stage[pos.Y, pos.X]) {
		case Define.Gimmick.Normal:
		case Define.Gimmick.Fall:
			// Fall cells accept parts; FloorFall later removes the part and restores the fall
			// cell.
			return true;
		default:
			return false;
		}
	}

	/**
	 * パーツを置く
	 * @param type 置くパーツ
	 * @param pos 置く位置
	 */
	public void PutPanel(Define.Gimmick type, Position pos)
	{
		// Kept in _PutSource so Restore can rebuild this part after a run.
		_PutSource[pos.Y, pos.X] = type;
		_Stage[pos.Y, pos.X] = type;
		ChangeFloorState(pos, true);
	}

	/**
	 * パーツを除去
	 * @param pos 現在のパーツのある位置
	 */
	public void RemovePanel(Position pos)
	{
		// The cell goes back to its loaded value, not to Normal, so removing a part from a fall
		// floor brings the fall floor back.
		_Stage[pos.Y, pos.X] = _StageSource[pos.Y, pos.X];
		_PutSource[pos.Y, pos.X] = Define.Gimmick.Invalid;
		ChangeFloorState(pos, false);
	}

	/**
	 * 床状態変更
	 * @param pos 変更する場所
	 * @param put パーツをおいた時True
	 */
	public void ChangeFloorState(Position pos, bool put)
	{
		// 床取得
		GameObject floor = GetFloorObject(pos);
		floor.GetComponent<Floor>().OnPutParts(put);
	}

	/**
	 * 床状態変更
	 * @param pos 変更する場所
	 * @param put パーツをおいた時True
	 */
	public void ChangeFloorState(GameObject obj, bool put)
	{
		obj.GetComponent<Floor>().OnPutParts(put);
	}

	/**
	 * ヒント発生
	 */
	public void CreateHint()
	{
		// Lays each hint cell over _Stage and builds its object; _Stage is rebuilt from the loaded
		// layout first.
		CreateStage(_HintSource);
	} 

	/**
	 * スイッチ管理用
	 */
	private class SwitchData
	{
		public SwitchData(int x, int y) {
			this.IsOn = false;
			this.Pos = new Position(x, y);
		}

		public bool IsOn { get; set; }
		public Position Pos { get; set; }
		public Animator Anim { get; set; }
	}

	/**
	 * 透過ブロック管理用
	 */
	private class TransparentData
	{
		private GameObject _Object;

		public TransparentData(GameObject obj, Position pos) {
			this.Pos = pos;
			_Object = obj;
		}

		public Position Pos { get; set; }

		public void Appear() {
			// A released block disappears by deactivating its object; the floor that Switch has
			// just shown is what remains.
			_Object.SetActive(false);
		}
	}
}
