/*
 * Handles placing and removing panels on the stage floor. The per-frame behaviour is a swappable
 * delegate: UpdateReplace removes tapped panels, UpdatePut moves a preview object over valid cells
 * and drops it, UpdateArrow picks a direction for directional panels, and UpdateCubeAction idles
 * while the simulation runs. OnPanel starts a placement with the caller's callbacks. PutDecide
 * commits the panel to StageManager, records it in the history and lowers the stock. Removal
 * restores the stock and fires the stored callback. Panel must be assigned before any placement,
 * because stock is indexed through it.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

/**
 * @brief パネル管理
 */
public class PanelManager : Singleton<PanelManager>
{
	/// <summary>
	/// Stock per panel type, indexed by the Define.Panel value that IndexSelected holds; num drops
	/// on placement and rises on removal.
	/// </summary>
	public StageAsset.PanelData[] Panel { get; set; }
	/// <summary>
	/// A value of -1 means no panel type is selected.
	/// </summary>
	public int IndexSelected { get; set; }
	public bool IsSelecting { get { return IndexSelected != -1; } }
	/// <summary>
	/// Update clears this on mouse release, and UpdatePut ignores input while it is true.
	/// </summary>
	public bool IsControlCamera { get; set; }

	/// 配置後に戻るボタンで戻すために履歴を残しておく
	class PutData
	{
		public PutData(int index, Position pos, GameObject obj, System.Action cb)
		{
			this.IndexPanel = index;
			this.Pos = pos;
			this.Obj = obj;
			this.RemoveCallback = cb;
		}

		public int IndexPanel {get; set;}
		public Position Pos {get; set;}
		public GameObject Obj {get; set;}
		public System.Action RemoveCallback { get; set; }
	};
	/// <summary>
	/// Placement history; removal finds entries by cell, so each entry keeps its own object and
	/// callback.
	/// </summary>
	List<PutData> _PutList = new List<PutData>();

	GameObject _SelectingObject;
	GameObject _PanelArrow;
	System.Action _Update;
	/// <summary>
	/// Direction index, 0 to 3, of the arrow pressed down; -1 means none. A direction is committed
	/// only when press and release match.
	/// </summary>
	int _IndexArrowInputDown;
	/// <summary>
	/// Cell currently highlighted through ChangeFloorState(pos, true); RestoreFloorState undoes it.
	/// </summary>
	Position _SelectingObjectPos;
	event System.Action _PutCallback;
	event System.Action _RemoveCallback;

	Vector3 _ArrowCancelOldPos;
	/// <summary>
	/// Screen-space path length of the current press, used to tell a cancelling tap from a camera
	/// drag.
	/// </summary>
	float _ArrowCancelDistance;

	//---

	void Start()
	{
		// This must come first because Reset deactivates _PanelArrow, which is looked up here.
		CreateDummyObject();

		Reset();
	}
	void Update()
	{
		if (Singleton<UIManager>.Instance.IsPopup)
			return;

		_Update();

		if (IsControlCamera) {
			if (Input.GetMouseButtonUp(0)) {
				IsControlCamera = false;
			}
		}
	}

	/**
	 * @brief リセット処理
	 */
	public void Reset()
	{
		// RemoveAll runs before the callbacks are cleared because it invokes each entry's stored
		// callback.
		RemoveAll();
		_PutCallback = null;
		_RemoveCallback = null;
		IndexSelected = -1;
		_SelectingObject = null;
		_SelectingObjectPos = null;

		if (!Singleton<GameManager>.Instance.IsAction) {
			_Update = UpdateReplace;
		} else {
			_Update = UpdateCubeAction;
		}
		_PanelArrow.SetActive(false);
	}

	/**
	 * @brief ダミーのオブジェクト生成
	 */
	void CreateDummyObject()
	{
		GameObject parent = GameObject.Find("stage/set_dummy");
		GameObject prefab = Resources.Load<GameObject>("Prefab/tap_dummy");
		// A tap dummy is placed on each cell whose gimmick is not None; floor y maps to world z.
		for (int y=0;y < Define.FLOOR_Y;++y) {
			for (int x=0;x < Define.FLOOR_X;++x) {
				if (Singleton<StageManager>.Instance.GetGimmick( new Position(x, y) ) != Define.Gimmick.None) {
					GameObject obj = Instantiate( prefab, new Vector3( x, 0, y ), Quaternion.identity ) as GameObject;
					obj.transform.parent = parent.transform;
				}
			}
		}

		_PanelArrow = GameObject.Find("stage/panel_arrow");
		_PanelArrow.SetActive(false);

		/// チュートリアル用
		for (int i=0;i < _PanelArrow.transform.childCount;++i) {
			_PanelArrow.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	/**
	 * @brief パネルから選択された処理
	 */
	public void OnPanel(int index, System.Action cb_add, System.Action cb_remove)
	{
		// IndexSelected is set first because CreatePutObject chooses its prefab from it.
		IndexSelected = index;
		CreatePutObject();
		_PutCallback = cb_add;
		_RemoveCallback = cb_remove;
	}

	/**
	 * @brief キャンセル処理
	 */
	public void OnCancel()
	{
		Destroy(_SelectingObject);
		IndexSelected = -1;
		_SelectingObject = null;
		_Update = UpdateReplace;
		_PanelArrow.SetActive(false);

		if (_RemoveCallback != null)
			_RemoveCallback();
		_PutCallback = null;

		if (Singleton<GameManager>.Instance.IsAction) {
			_Update = UpdateCubeAction;
		}
		// Cancelling mid-drag also removes the highlight from the last previewed cell.
		RestoreFloorState();
	}

	/**
	 * @brief 配置用オブジェクト作成
	 */
	void CreatePutObject()
	{
		GameObject parent = GameObject.Find("stage/set");
		GameObject prefab = null;
		switch ( (Define.Panel)IndexSelected ) {
		case Define.Panel.Arrow:		prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_ARROW );		break;
		case Define.Panel.Conveyor:		prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_CONVEYOR );		break;
		case Define.Panel.Warp:			prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_WARP );			break;
		case Define.Panel.TurnRight:	prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_TURN_RIGHT );	break;
		case Define.Panel.Ghost:		prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_GHOST );		break;
		case Define.Panel.Stamp:		prefab = Resources.Load<GameObject>( Define.PATH_PREFAB_STAMP );		break;
		}

		_SelectingObject = Instantiate<GameObject>(prefab);
		_SelectingObject.transform.parent = parent.transform;
		// The preview stays hidden until the pointer is held over a cell that can take it.
		_SelectingObject.SetActive( false );
		_Update = UpdatePut;
	}

	/**
	 * @brief 配置オブジェクト更新
	 */
	void UpdatePut()
	{
		// Starting the simulation aborts any placement in progress.
		if (Singleton<GameManager>.Instance.IsAction) {
			OnCancel();
			return;
		}

		if (IsControlCamera) {
			return;
		}

		if (Singleton<UIManager>.Instance.IsButtonControl) {
			return;
		}
		// A multi-touch gesture is left to the camera, so the preview and highlight are withdrawn
		// for that frame.
		if (Input.touchCount >= 2) {
			_SelectingObject.SetActive(false);
			RestoreFloorState();
			_PanelArrow.SetActive(false);
			return;
		}

		var r = Camera.main.ScreenPointToRay( Input.mousePosition );
		var hit = new RaycastHit();

		/// 配置処理
		var put = new Action( ()=>{
			if (_SelectingObject != null && _SelectingObject.activeSelf) {
				/// 配置可能なので決定
				Define.Gimmick type = Define.Gimmick.Invalid;

				// Arrow, Conveyor and Ghost wait for a direction in UpdateArrow; the other types
				// commit immediately through PutDecide.
				switch ( (Define.Panel)IndexSelected ) {
				case Define.Panel.Arrow:
				case Define.Panel.Conveyor:
				case Define.Panel.Ghost:		/// 3方向などの方向選択が必要
					_Update = UpdateArrow;
					SetTutorialArrowMaterial();
					Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
					break;

				case Define.Panel.Stamp:		type = Define.Gimmick.Stamp;		break;
				case Define.Panel.TurnRight:	type = Define.Gimmick.TurnRight;	break;
				case Define.Panel.Warp:			type = Define.Gimmick.Warp;		break;
				}

				if (type != Define.Gimmick.Invalid) {
					/// 配置用処理
					PutDecide(type);
				}
				else {
					/// 直線・直曲パネルはタイルが変わった時点で配置
					var pos = new Position( (int)_SelectingObject.transform.position.x, (int)_SelectingObject.transform.position.z );
					// For directional panels, the highlight is dropped if the preview has left the
					// highlighted cell.
					if (pos != _SelectingObjectPos) {
						RestoreFloorState();
						_SelectingObjectPos = null;
					}
				}
			}
			else {
				// A release with no visible preview discards the preview object.
				Destroy( _SelectingObject );
				_SelectingObject = null;
				_SelectingObjectPos = null;
			}
		});

		// The panel area layers carry floor taps and the GamePanel; a hit on GamePanel ends the
		// frame quietly so spawn cells stay usable.
		if (Physics.Raycast( r, out hit, float.PositiveInfinity, (int)Define.Layout.PanelArea )) {
			var obj = hit.collider.gameObject;
			// World x and z are truncated to a grid cell, matching the integer positions used by
			// CreateDummyObject.
			var pos = new Position( (int)obj.transform.position.x, (int)obj.transform.position.z );

			if (obj.name.Equals("GamePanel")) {
				/// プレイヤー操作可能領域内タップで置かれない対策
				/// OnCancel()と同じ処理をするとスポーン位置に置けないので
				/// 静かに処理終了
				return;
			}

			if (Singleton<TutorialManager>.Instance.IsTutorial) {
				if (Singleton<TutorialManager>.Instance.CurrentCmd == TutorialCommand.Cmd.PutParts) {
					// CurrentParam holds the target cell as {x, y}; only that cell accepts the
					// preview.
					var taplist = (int[])Singleton<TutorialManager>.Instance.CurrentParam;
					var tappos = new Position( taplist[0], taplist[1] );

					if (pos == tappos) {
						if (Input.GetMouseButtonUp(0)) {
							Singleton<TutorialManager>.Instance.IsEndAction = true;

							_SelectingObject.SetActive(true);
							_SelectingObject.transform.position = new Vector3( pos.X, 0, pos.Y );
							put();
						}
						else if (Input.GetMouseButton(0)) {
							_SelectingObject.SetActive(true);
							_SelectingObject.transform.position = new Vector3( pos.X, 0, pos.Y );

							if (pos != _SelectingObjectPos) {
								// Order matters: the new cell is highlighted, then
								// RestoreFloorState clears the old one still held in
								// _SelectingObjectPos, then the new cell is stored. For example,
								// moving from (2,3) to (2,4) lights (2,4), unlights (2,3) and
								// stores (2,4).
								Singleton<StageManager>.Instance.ChangeFloorState(pos, true);
								RestoreFloorState();
								_SelectingObjectPos = pos.Clone();
							}
						}
					}
					else {
						/**
						 * @note  同じマスに置けば、置きなおしも可能
						 *        実質カメラ操作以外はこうするしかない
						 */
						_SelectingObject.SetActive(false);
					}
				}
			}
			else {
				if (Singleton<StageManager>.Instance.CanPutPanel(pos)) {
					/// 置ける状態
					if (Input.GetMouseButton(0)) {
						_SelectingObject.SetActive(true);
						_SelectingObject.transform.position = new Vector3( pos.X, 0, pos.Y );

						if (pos != _SelectingObjectPos) {
							Singleton<StageManager>.Instance.ChangeFloorState(pos, true);
							RestoreFloorState();
							_SelectingObjectPos = pos.Clone();
						}
					}
					else if (Input.GetMouseButtonUp(0)) {
						_SelectingObject.SetActive(true);
						_SelectingObject.transform.position = new Vector3( pos.X, 0, pos.Y );

						put();
					}
				}
				else {
					/// 置けない状態
					if (Singleton<StageManager>.Instance.IsPutPanel( pos ) && (_SelectingObject == null || !_SelectingObject.activeSelf)) {
						/// すでに置かれていて、何かを置こうとしていない場合

						if (Input.GetMouseButtonUp(0)) {
							// Tapping an existing panel while carrying no visible preview removes
							// it, and the freed type becomes the selection.
							Singleton<StageManager>.Instance.RemovePanel( pos );
							IndexSelected = RemoveObject( pos );
							Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
						}
					}
					else {
						if (Input.GetMouseButtonUp(0)) {
							// Releasing over a blocked cell commits the preview at the last valid
							// cell it occupied.
							if (_SelectingObject != null && _SelectingObject.activeSelf) {
								put();
							}
						}
					}
				}
			}
		}
		else {
			if (Input.GetMouseButtonUp(0)) {
				if (_SelectingObject != null && _SelectingObject.activeSelf) {
					// Releasing off the floor likewise commits at the preview's last cell.
					put();

					if (Singleton<TutorialManager>.Instance.IsTutorial) {
						Singleton<TutorialManager>.Instance.IsEndAction = true;
					}
				}
			}
		}
	}

	/**
	 * @brief 矢印配置ガイド用オブジェクト更新
	 */
	void UpdateArrow()
	{
		if (Singleton<GameManager>.Instance.IsAction) {
			OnCancel();
			return;
		}

		//矢印表示
		if (!_PanelArrow.activeSelf) {
			_PanelArrow.SetActive(true);
			// Only x and z follow the preview; the arrow guide keeps its own height.
			var pos = _PanelArrow.transform.position;
			pos.x = _SelectingObject.transform.position.x;
			pos.z = _SelectingObject.transform.position.z;
			_PanelArrow.transform.position = pos;
		}

		var r = Camera.main.ScreenPointToRay( Input.mousePosition );
		var hit = new RaycastHit();

		//矢印タップ
		if (Physics.Raycast( r, out hit, float.PositiveInfinity, (int)Define.Layout.ArrowPanel )) {
			if (Input.GetMouseButtonUp(0)) {
				// Arrow names map to up 0, right 1, down 2, left 3. The index is added to the
				// type's Up gimmick and sets the rotation; for example, "down" on a Conveyor gives
				// ConveyorUp + 2 and a 180 degree turn.
				int i = -1;
				switch (hit.collider.gameObject.name) {
				case "up": i = 0; break;
				case "right": i = 1; break;
				case "down": i = 2; break;
				case "left": i = 3; break;
				}

				Define.Gimmick type = Define.Gimmick.Invalid;
				switch ( (Define.Panel)IndexSelected ) {
				case Define.Panel.Arrow:   type = Define.Gimmick.ArrowUp + i;   break;
				case Define.Panel.Conveyor:   type = Define.Gimmick.ConveyorUp + i;   break;
				case Define.Panel.Ghost:   type = Define.Gimmick.GhostUp + i;   break;
				}

				if (Singleton<TutorialManager>.Instance.IsTutorial) {
					/// チュートリアルでは指定された方向にタップしている場合のみ可能
					if (Singleton<TutorialManager>.Instance.CurrentCmd == TutorialCommand.Cmd.TapArrow && i == (int)Singleton<TutorialManager>.Instance.CurrentParam) {
						Singleton<TutorialManager>.Instance.IsEndAction = true;
						_IndexArrowInputDown = i;
					}
					else {
						i = -1;
					}
				}


				// Unknown names leave i at -1, so nothing commits.
				if (i >= 0 && _IndexArrowInputDown == i) {
					/// 配置用オブジェクトを回転して決定する
					_SelectingObject.transform.GetChild(0).rotation = Quaternion.AngleAxis( i * 90.0f, Vector3.up );
					_PanelArrow.SetActive(false);
					PutDecide(type);
					_IndexArrowInputDown = -1;
				}
			}
			else if (Input.GetMouseButtonDown(0)) {
				/// 矢印の方向を記憶しておく
				/// 押した矢印と離した矢印が同じ場合のみ決定する

				_IndexArrowInputDown = -1;
				switch (hit.collider.gameObject.name) {
				case "up": _IndexArrowInputDown = 0; break;
				case "right": _IndexArrowInputDown = 1; break;
				case "down": _IndexArrowInputDown = 2; break;
				case "left": _IndexArrowInputDown = 3; break;
				}
			}
		}
		else {
			//矢印以外の空白タップ時の挙動
			if (Singleton<TutorialManager>.Instance.IsTutorial) {
				//指定された矢印を差す
				if (Singleton<TutorialManager>.Instance.CurrentCmd == TutorialCommand.Cmd.TapArrow) {
					// Tapping empty space in the tutorial highlights the arrow the tutorial
					// expects.
					SetTutorialArrowMaterial( (Define.Direction)(int)Singleton<TutorialManager>.Instance.CurrentParam );
				}
			}
			else {
				//配置キャンセル処理
				if (Input.GetMouseButtonDown(0)) {
					_ArrowCancelDistance = 0;
					_ArrowCancelOldPos = Input.mousePosition;
				}
				else if (Input.GetMouseButton(0)) {
					// Path length is summed rather than net displacement; 6 px right and 6 px back
					// counts as 12, which is a drag and not a cancel.
					_ArrowCancelDistance += Vector3.Distance( _ArrowCancelOldPos, Input.mousePosition );
					_ArrowCancelOldPos = Input.mousePosition;
				}
				else if (Input.GetMouseButtonUp(0)) {
					// A tap that moves 10 px or less and is not over the panel UI cancels the
					// direction choice and goes back to the preview; a longer drag counts as
					// camera movement.
					if (_ArrowCancelDistance <= 10.0f && false == Physics.Raycast(r, out hit, float.PositiveInfinity, (int)Define.Layout.PanelUI)) {
						/// 置けそうなところに配置して、矢印をタップせずに放すと配置キャンセル
						_SelectingObject.SetActive(false);
						_Update = UpdatePut;
						_PanelArrow.SetActive(false);
						RestoreFloorState();
						Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
					}
				}
			}
		}

		// The remembered direction is cleared on every release, after the commit check above has
		// used it.
		if (Input.GetMouseButtonUp(0)) {
			/// 矢印ボタンで記憶している移動方向解除
			_IndexArrowInputDown = -1;
		}
	}

	/**
	 * @brief 配置決定
	 * @detail 引数はパネルの種類
	 */
	void PutDecide(Define.Gimmick type)
	{
		// The committed cell is read back from the preview's position, which UpdatePut snapped to
		// integers.
		var pos = new Position( (int)_SelectingObject.transform.position.x, (int)_SelectingObject.transform.position.z );
		Singleton<StageManager>.Instance.PutPanel( type, pos );
		PutObject( IndexSelected, pos, _SelectingObject, _RemoveCallback );
		if (_PutCallback != null)
			_PutCallback();

		// The stock is read after PutObject's decrement. If some remains, a fresh preview starts
		// with the same callbacks; otherwise the remove callback fires and placement ends in
		// UpdateReplace.
		if (Panel[IndexSelected].num > 0) {
			OnPanel( IndexSelected, _PutCallback, _RemoveCallback );
		}
		else {
			if (_RemoveCallback != null)
				_RemoveCallback();
			_Update = UpdateReplace;
			IndexSelected = -1;
			_PutCallback = null;
			_RemoveCallback = null;
			_SelectingObject = null;
		}

		// When the committed cell is the highlighted one, its highlight is left in place and only
		// the reference is dropped.
		if (pos != _SelectingObjectPos) {
			RestoreFloorState();
		}
		_SelectingObjectPos = null;

		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.PutObject);
	}

	/**
	 * @brief 置き換え処理
	 */
	void UpdateReplace()
	{
		// In the tutorial, placed panels cannot be removed by tapping.
		if (Singleton<TutorialManager>.Instance.IsTutorial) {
			return;
		}

		if (Singleton<GameManager>.Instance.IsAction) {
			OnCancel();
			return;
		}

		var r = Camera.main.ScreenPointToRay( Input.mousePosition );
		var hit = new RaycastHit();

		if (Physics.Raycast( r, out hit, float.PositiveInfinity, (int)Define.Layout.PanelArea )) {
			if (Input.GetMouseButtonUp(0)) {
				var obj = hit.collider.gameObject;

				if (obj.name.Equals("GamePanel")) {
					/// OnCancel()と同じ処理をするとスポーン位置のパネル削除できない
					return;
				}

				var pos = new Position( (int)obj.transform.position.x, (int)obj.transform.position.z );
				if (Singleton<StageManager>.Instance.IsPutPanel( pos )) {
					Singleton<StageManager>.Instance.RemovePanel( pos );
					IndexSelected = RemoveObject( pos );

					Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
				}
			}
		}
	}

	/**
	 * @brief キューブが動作試験中の処理
	 */
	void UpdateCubeAction()
	{
		/// シミュレーション終了で複数選択できるように
		if (!Singleton<GameManager>.Instance.IsAction) {
			// Once the simulation ends, tapping to remove panels works again.
			_Update = UpdateReplace;
		}
	}

	/**
	 * @brief 矢印配置ガイドの矢印マテリアル変更
	 */
	void SetTutorialArrowMaterial(Define.Direction dir = Define.Direction.Max)
	{
		if (!Singleton<TutorialManager>.Instance.IsTutorial) {
			return;
		}

		// The children are walked up, right, down, left while arrow_dir steps from Up; the one
		// equal to dir gets the on material and the others the off one.
		var list = new string[]{"up", "right", "down", "left"};
		var arrow_dir = Define.Direction.Up;
		foreach (var n in list) {
			var tf = _PanelArrow.transform.FindChild(n);
			if (arrow_dir == dir) {
				/// 指している矢印のマテリアルを変更
				var path = Define.PATH_MAT_ARROW_ON.Substring( Define.PATH_MAT_ARROW_ON.LastIndexOf("/") + 1 );
				if ( tf.GetComponent<MeshRenderer>().material.name.IndexOf( path ) < 0 ) {
					/// 名前が違ったら置き換える
					var mat = Resources.Load<Material>( Define.PATH_MAT_ARROW_ON );
					tf.GetComponent<MeshRenderer>().material = mat;
				}
			}
			else {
				var path = Define.PATH_MAT_ARROW_OFF.Substring( Define.PATH_MAT_ARROW_OFF.LastIndexOf("/") + 1 );
				if ( tf.GetComponent<MeshRenderer>().material.name.IndexOf( path ) < 0 ) {
					var mat = Resources.Load<Material>( Define.PATH_MAT_ARROW_OFF );
					tf.GetComponent<MeshRenderer>().material = mat;
				}
			}
			arrow_dir++;
		}
	}

	/**
	 * @brief ステージの状態復元
	 */
	void RestoreFloorState()
	{
		// This is safe to call repeatedly; a second call finds the position null and does nothing.
		if (_SelectingObjectPos != null) {
			Singleton<StageManager>.Instance.ChangeFloorState(_SelectingObjectPos, false);
			_SelectingObjectPos = null;
		}
	}

	/** 
	 * @brief オブジェクトが配置された場合の処理
	 */
	public void PutObject(int index, Position pos, GameObject obj, System.Action cb = null)
	{
		// The stock may reach zero here; PutDecide checks it right after.
		Panel[index].num--;
		_PutList.Add( new PutData(index, pos, obj, cb) );
	}

	/**
	 * @brief オブジェクト削除
	 */
	int RemoveObject(Position pos)
	{
		// Entries are matched with Position's == operator, and the earliest match for the cell is
		// taken.
		var list = _PutList.Where( q => q.Pos == pos );
		PutData remove = list.First();
		
		int index = -1;
		if (remove != null) {
			// The stock is returned, the callback fired and the scene object destroyed before the
			// entry is dropped; the result is the freed panel index, or -1.
			Panel[ remove.IndexPanel ].num++;

			if (remove.RemoveCallback != null)
				remove.RemoveCallback();
			index = remove.IndexPanel;
			Destroy( remove.Obj );
			_PutList.Remove( remove );
			remove = null;
		}
		return index;
	}

	/**
	 * @brief すべてのオブジェクトを削除
	 */
	void RemoveAll()
	{
		// Each entry is restocked and its callback fired; objects already destroyed are skipped,
		// then the list is replaced.
		foreach (var p in _PutList) {
			Panel[ p.IndexPanel ].num++;
			if (p.RemoveCallback != null)
				p.RemoveCallback();
			if (p.Obj != null)
				Destroy( p.Obj );
		}
		_PutList = new List<PutData>();
	}
}
