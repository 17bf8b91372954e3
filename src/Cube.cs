/*
 * Drives one rolling cube on the stage grid as a per-frame state machine: each Init method swaps
 * the _Update and _Finish delegates, and Update only calls _Update. A roll raises _MoveDelta to 1,
 * MoveEnd steps the grid cell by _Dir, and Next runs the ending state's _Finish, picks the next
 * state from the gimmick on the new cell, drops the floor behind and checks the bomb face. Ghost
 * copies are made by InitGhost, which calls Ghost on them before their Start runs. Falling too
 * low, a warp with no destination, or the bomb face landing shakes the camera and then reports
 * failure to UIManager.
 */
using UnityEngine;
using System;

public class Cube : MonoBehaviour
{
	public AnimationCurve Curve;
	/// <summary>
	/// UpdateMove and UpdateConveyor add deltaTime times this to _MoveDelta, so one cell takes
	/// about a third of a second.
	/// </summary>
	private static readonly float _Speed = 3f;
	/// <summary>
	/// Enable starts false and can only become true, because Check returns at once when it is set;
	/// a mark turns on the first time its face points up (up.y at least 0.9).
	/// </summary>
	public class CubeMark
	{
		public GameObject Obj { get; set; }
		public bool Enable { get; set; }
		public void Check()
		{
			if (Enable) { return; }
			if (Obj.transform.up.y >= 0.9f)
			{
				Enable = !Enable;
				Obj.SetActive(Enable);
			}
		}
	}
	/// <summary>
	/// Contact is true only while the bomb face points down, up.y at most -0.9.
	/// </summary>
	public class CubeBomb
	{
		public GameObject Obj { get; set; }
		public bool Contact()
		{
			if (Obj.transform.up.y <= -0.9f) { return true; }
			return false;
		}
	}
	private float _MoveDelta;
	private Transform _RotRoot;
	private Transform _Mesh;
	/// <summary>
	/// Six entries, filled in Start from the children mark0 to mark5.
	/// </summary>
	private CubeMark[] _Mark = new CubeMark[6];
	private GameObject _Appear;
	private CubeBomb _Bomb;
	private Animator _Animator;
	private Position _PosOld = new Position();
	private Position _Pos = new Position();
	private Define.Direction _Dir;
	/// <summary>
	/// Both start as no-ops so Update and Next can call them before any state has been entered.
	/// </summary>
	private System.Action _Update = () => { };
	private System.Action _Finish = () => { };
	private bool _IsGhost;
	/// <summary>
	/// One-shot flag: the ghost's first Next clears it instead of calling FloorFall on the cell it
	/// was spawned on.
	/// </summary>
	private bool _IsGhostCreated;

	private float _Timer;
	private Vector3 _DirConveyor;
	private static readonly float _FailedHeight = -5f;
	private bool _IsViewFailedUI;
	private Position _PosFloorFall;
	private System.Action _UpdateGoal;
	private Animator _EffectAnimator;
	private GameObject _EftKira;
	private bool _IsSoundMove;
	private System.Action _UpdateStamp;
	private GameObject _StampGimmick;
	private System.Action _UpdateWarp;

	private void Start()
	{
		_RotRoot = transform.FindChild("rot");
		_Mesh = _RotRoot.FindChild("mesh");
		for (int i = 0; i < _Mark.Length; ++i)
		{
			_Mark[i] = new CubeMark();
			_Mark[i].Obj = _Mesh.FindChild(string.Format("mark{0}", i)).gameObject;
		}
		_Appear = _RotRoot.FindChild("mc_face_appearance").gameObject;
		_Bomb = new CubeBomb();
		_Bomb.Obj = _Mesh.FindChild("bomb").gameObject;
		_Animator = GetComponent<Animator>();

		if (Singleton<StageManager>.Instance.IsBombCube)
		{
			_Bomb.Obj.SetActive(true);
		}
		// Ghost has already set _Pos and _Dir, so InitStart's GetStart must not overwrite them.
		if (_IsGhost)
		{
			// ゴーストになっていたら初期化をせずMove
			InitMove();
		}
		else
		{
			InitStart();
		}
	}
	private void Update()
	{
		_Update();
	}
	private void MoveEnd()
	{
		// UpdateMove clamps _MoveDelta at 1, so this fires once per cell; grid Y is world z, so Up
		// from (2,3) gives (2,4).
		if (_MoveDelta >= 1f)
		{
			_MoveDelta = 0f;
			// Saved before stepping so Next can drop the floor of the cell just left.
			_PosOld = _Pos.Clone();
			switch (_Dir)
			{
				case Define.Direction.Up:
					_Pos.Y += 1;
					break;
				case Define.Direction.Down:
					_Pos.Y -= 1;
					break;
				case Define.Direction.Right:
					_Pos.X += 1;
					break;
				case Define.Direction.Left:
					_Pos.X -= 1;
					break;
			}
			Next();
		}
	}
	private void Next()
	{
		// The ending state's finish runs before the gimmick lookup, so FinishConveyor can move
		// _Pos onto the next cell first.
		_Finish();

		// A Goal cell ends the run only for a non-ghost whose stamps are complete, or with stamps
		// off; otherwise the cube rolls over it. Empty and Transparent cells fall; Fall cells roll
		// on and drop later.
		switch (Singleton<StageManager>.Instance.GetGimmick(_Pos))
		{
			case Define.Gimmick.TurnRight:
				InitTurnRight();
				break;
			case Define.Gimmick.ArrowUp:
			case Define.Gimmick.ArrowRight:
			case Define.Gimmick.ArrowDown:
			case Define.Gimmick.ArrowLeft:
				InitArrow();
				break;
			case Define.Gimmick.Goal:
				if (!_IsGhost && CheckStamp())
				{
					InitGoal();
				}
				else
				{
					InitMove();
				}
				break;
			case Define.Gimmick.DontPut:
				InitMove();
				break;
			case Define.Gimmick.Normal:
				InitMove();
				break;
			case Define.Gimmick.Transparent:
				InitFall();
				break;
			case Define.Gimmick.Switch:
				InitSwitch();
				break;
			case Define.Gimmick.ConveyorUp:
			case Define.Gimmick.ConveyorRight:
			case Define.Gimmick.ConveyorDown:
			case Define.Gimmick.ConveyorLeft:
				InitConveyor();
				break;
			case Define.Gimmick.Warp:
				InitWarp();
				break;
			case Define.Gimmick.GhostUp:
			case Define.Gimmick.GhostRight:
			case Define.Gimmick.GhostDown:
			case Define.Gimmick.GhostLeft:
				InitGhost();
				break;
			case Define.Gimmick.Stamp:
				InitStamp();
				break;
			case Define.Gimmick.StartUp:
			case Define.Gimmick.StartRight:
			case Define.Gimmick.StartDown:
			case Define.Gimmick.StartLeft:
			case Define.Gimmick.StartBombUp:
			case Define.Gimmick.StartBombRight:
			case Define.Gimmick.StartBombDown:
			case Define.Gimmick.StartBombLeft:
				InitMove();
				break;
			case Define.Gimmick.None:
				InitFall();
				break;
			case Define.Gimmick.Fall:
				InitFloorFall();
				break;
		}

		if (_IsGhostCreated)
		{
			_IsGhostCreated = false;
		}
		else
		{
			Singleton<StageManager>.Instance.FloorFall(_PosOld);
		}
		// On bomb stages a non-ghost cube that lands on any non-Normal cell with the bomb face
		// down is destroyed; Unity defers Destroy to the end of the frame, so Failed still runs.
		if (!_IsGhost && Singleton<StageManager>.Instance.IsBombCube && Singleton<StageManager>.Instance.GetGimmick(_Pos) != Define.Gimmick.Normal && _Bomb.Contact())
		{
			Destroy(gameObject);
			Failed();
		}
	}
	/// <summary>
	/// Conveyor end: unlike MoveEnd it does not step by _Dir, since FinishConveyor, run inside
	/// Next, moves _Pos.
	/// </summary>
	private void CheckEnd()
	{
		if (_MoveDelta >= 1f)
		{
			_MoveDelta = 0f;
			_PosOld = _Pos.Clone();
			Next();
		}
	}
	/// <summary>
	/// Called on a freshly instantiated cube before its Start.
	/// </summary>
	public void Ghost(Position pos, Define.Direction dir)
	{
		_IsGhost = true;
		_IsGhostCreated = true;
		_Pos = pos.Clone();
		_Dir = dir;
	}
	private bool CheckStamp()
	{
		// With stamps off any cube may finish; with them on all six marks must be enabled.
		bool ret = true;
		if (Singleton<StageManager>.Instance.IsStamp)
		{
			foreach (var mark in _Mark)
			{
				if (!mark.Enable)
				{
					ret = false;
					break;
				}
			}
		}
		return ret;
	}
	private void Failed()
	{
		GameObject camera = GameObject.FindGameObjectWithTag(Define.Tag.MainCamera.ToString());
		// The failure UI is shown from the shake callback, not immediately.
		camera.GetComponent<CameraShake>().Shake(0.1f, () =>
		{
			Singleton<UIManager>.Instance.OnFailed();
		});
	}
	private void InitArrow()
	{
		// UpdateArrow only calls InitMove on the next frame, which builds the roll axis from the
		// _Dir set here.
		_Update = UpdateArrow;
		_Finish = FinishArrow;
		switch (Singleton<StageManager>.Instance.GetGimmick(_Pos))
		{
			case Define.Gimmick.ArrowUp:
				_Dir = Define.Direction.Up;
				break;
			case Define.Gimmick.ArrowRight:
				_Dir = Define.Direction.Right;
				break;
			case Define.Gimmick.ArrowDown:
				_Dir = Define.Direction.Down;
				break;
			case Define.Gimmick.ArrowLeft:
				_Dir = Define.Direction.Left;
				break;
		}
	}
	private void UpdateArrow()
	{
		InitMove();
	}
	private void FinishArrow()
	{

	}
	private void InitConveyor()
	{
		_Update = UpdateConveyor;
		_Finish = FinishConveyor;

		switch (Singleton<StageManager>.Instance.GetGimmick(_Pos))
		{
			case Define.Gimmick.ConveyorUp:
				_DirConveyor = Vector3.forward;
				break;
			case Define.Gimmick.ConveyorRight:
				_DirConveyor = Vector3.right;
				break;
			case Define.Gimmick.ConveyorDown:
				_DirConveyor = Vector3.back;
				break;
			case Define.Gimmick.ConveyorLeft:
				_DirConveyor = Vector3.left;
				break;
		}
	}
	private void UpdateConveyor()
	{
		var deltaOld = _MoveDelta;
		// Translating by the clamped increment makes the total exactly one unit: at 0.9 with a 0.2
		// step it clamps to 1 and moves 0.1.
		_MoveDelta = Mathf.Min(_MoveDelta + Time.deltaTime * _Speed, 1f);
		var deltaTime = _MoveDelta - deltaOld;
		transform.Translate(_DirConveyor * deltaTime);
		CheckEnd();
	}
	private void FinishConveyor()
	{
		// Reads the gimmick at _Pos, so it must run before _Pos changes; Next calls it first.
		switch (Singleton<StageManager>.Instance.GetGimmick(_Pos))
		{
			case Define.Gimmick.ConveyorUp:
				_Pos.Y += 1;
				break;
			case Define.Gimmick.ConveyorRight:
				_Pos.X += 1;
				break;
			case Define.Gimmick.ConveyorDown:
				_Pos.Y -= 1;
				break;
			case Define.Gimmick.ConveyorLeft:
				_Pos.X -= 1;
				break;
		}
	}
	private void InitFall()
	{
		_Update = UpdateFall;
		_Finish = FinishFall;
		_IsViewFailedUI = false;
	}
	private void UpdateFall()
	{
		// _MoveDelta, reset by MoveEnd or CheckEnd, here counts seconds and is the drop per frame,
		// so the fall speeds up: after one second each frame drops a full unit.
		_MoveDelta += Time.deltaTime;
		transform.Translate(0f, -_MoveDelta, 0f);
		// The flag limits Failed to one call, and ghosts never report failure.
		if (!_IsViewFailedUI)
		{
			if (transform.position.y < _FailedHeight && !_IsGhost)
			{
				_IsViewFailedUI = true;
				Failed();
			}
		}
	}
	private void FinishFall()
	{

	}
	private void InitFloorFall()
	{
		_Update = UpdateFloorFall;
		_Finish = FinishFloorFall;
		// The floor under this cell is dropped by FinishFloorFall when the following roll
		// completes.
		_PosFloorFall = _Pos.Clone();
	}
	private void UpdateFloorFall()
	{
		// InitMove is not called here, so the roll reuses the last roll axis and _Dir.
		UpdateMove();
	}
	private void FinishFloorFall()
	{
		Singleton<StageManager>.Instance.FloorFall(_PosFloorFall);
	}
	private void InitGhost()
	{
		_Update = UpdateGhost;
		_Finish = FinishGhost;
		// Only a real cube spawns a ghost, so ghosts crossing ghost cells do not multiply; the
		// copy gets the direction from GetDirGhost and the ghost material.
		if (!_IsGhost)
		{
			GameObject prefab = Resources.Load<GameObject>(Define.PATH_PREFAB_BOX);
			GameObject go = Instantiate(prefab, new Vector3(_Pos.X, 0f, _Pos.Y), Quaternion.identity) as GameObject;
			go.GetComponent<Cube>().Ghost(_Pos, Singleton<StageManager>.Instance.GetDirGhost(_Pos));

			Material mat = Resources.Load<Material>(Define.PATH_MAT_CUBE_GHOST);
			Transform rot = go.transform.FindChild("rot");
			Transform mesh = rot.FindChild("mesh");

			MeshRenderer meshRenderer = mesh.GetComponent<MeshRenderer>();
			meshRenderer.material = mat;
		}
	}
	private void UpdateGhost()
	{
		InitMove();
	}
	private void FinishGhost()
	{

	}
	private void InitGoal()
	{
		_Update = UpdateGoal;
		_Finish = FinishGoal;
		// Goal sub-states: wait for the goal animation, then the clear effect, then idle.
		_UpdateGoal = UpdateGoalAnimation;
		_Animator.SetBool("IsGoal", true);
	}
	private void UpdateGoal()
	{
		_UpdateGoal();
	}
	private void UpdateGoalAnimation()
	{
		var state = _Animator.GetCurrentAnimatorStateInfo(0);
		// The clear and kira effects are spawned one unit above the cell; only the clear effect is
		// destroyed later.
		if (state.IsName("goal") && state.normalizedTime >= 1f)
		{
			_UpdateGoal = UpdateGoalEffect;
			_Animator.SetBool("IsWarpIn", false);

			GameObject prefab = Resources.Load<GameObject>(Define.PATH_EFT_CLEAR);
			GameObject effect = Instantiate(prefab);
			effect.transform.position = new Vector3(_Pos.X, 1, _Pos.Y);
			_EffectAnimator = effect.GetComponent<Animator>();

			prefab = Resources.Load<GameObject>(Define.PATH_EFT_KIRA);
			_EftKira = Instantiate(prefab);
			_EftKira.transform.position = new Vector3(_Pos.X, 1, _Pos.Y);

			Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Goal);
		}
	}
	private void UpdateGoalEffect()
	{
		// OnClear fires once, because the sub-state moves to the empty UpdateGoalFinish.
		if (_EffectAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			_UpdateGoal = UpdateGoalFinish;
			Singleton<UIManager>.Instance.OnClear();
			Destroy(_EffectAnimator.gameObject);
		}
	}
	private void UpdateGoalFinish()
	{
	}
	private void FinishGoal()
	{
	}
	private void InitMove()
	{
		_Update = UpdateMove;
		_Finish = FinishMove;
		_MoveDelta = 0f;
		switch (_Dir)
		{
			case Define.Direction.Up:
				// The world roll axis is turned into the mesh's local space, because UpdateMove
				// applies the rotation in local space and the mesh is already tilted from earlier
				// rolls.
				_RollAxis = _Mesh.worldToLocalMatrix * Vector3.right;
				break;
			case Define.Direction.Down:
				_RollAxis = _Mesh.worldToLocalMatrix * Vector3.left;
				break;
			case Define.Direction.Right:
				_RollAxis = _Mesh.worldToLocalMatrix * Vector3.back;
				break;
			case Define.Direction.Left:
				_RollAxis = _Mesh.worldToLocalMatrix * Vector3.forward;
				break;
		}
		_RollAxis = _RollAxis.normalized;
		_IsSoundMove = false;
	}
	private Vector3 _RollAxis;
	private void UpdateMove()
	{
		var deltaOld = _MoveDelta;
		_MoveDelta = Mathf.Min(_MoveDelta + Time.deltaTime * _Speed, 1f);
		var curveValue = Curve.Evaluate(_MoveDelta);
		var deltaTime = _MoveDelta - deltaOld;
		// The mesh turns 90 degrees times the increment, so a 0.05 step adds 4.5 degrees and a
		// full cell adds 90.
		_Mesh.localRotation *= Quaternion.AngleAxis(deltaTime * 90f, _RollAxis);
		// Translate works in local space, so the root is turned toward _Dir just for the move and
		// then reset.
		transform.localRotation = Quaternion.Euler(0f, (int)_Dir * 90f, 0f);
		transform.Translate(0f, 0f, deltaTime);
		transform.localRotation = Quaternion.identity;

		Vector3 pos = transform.position;
		// Height is set from the curve rather than accumulated, giving the bump of the roll.
		pos.y = curveValue;
		transform.position = pos;
		MoveEnd();

		// The roll sound plays once per cell, at the halfway point.
		if (!_IsSoundMove && _MoveDelta >= 0.5f)
		{
			_IsSoundMove = true;
			Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.CubeRoll);
		}
	}
	private void FinishMove()
	{
	}

	private void InitStamp()
	{
		_Update = UpdateStamp;
		_Finish = FinishStamp;
		_UpdateStamp = UpdateStampBefore;
		// Ghosts skip the stamp: _MoveDelta 1 passes the 0.7 check on the next frame.
		if (_IsGhost)
		{
			_UpdateStamp = UpdateStampAfter;
			_MoveDelta = 1f;
		}
		else
		{
			GameObject prefab = Resources.Load<GameObject>(Define.PATH_PREFAB_STAMP_GIMMICK);
			_StampGimmick = Instantiate(prefab, new Vector3(_Pos.X, 0f, _Pos.Y), Quaternion.identity) as GameObject;
			_Animator.SetBool("IsStamp", true);
		}
	}
	private void UpdateStamp()
	{
		_UpdateStamp();
	}
	private void FinishStamp()
	{
		Destroy(_StampGimmick);
		_Animator.SetBool("IsStamp", false);
	}
	private void UpdateStampBefore()
	{
		_MoveDelta += Time.deltaTime;
		// The marks are checked 0.3 seconds into the stamp, so whichever face is up then gets
		// enabled.
		if (_MoveDelta >= 0.3f)
		{
			foreach (var mark in _Mark)
			{
				mark.Check();
			}
			_UpdateStamp = UpdateStampAfter;
		}
	}
	private void UpdateStampAfter()
	{
		_MoveDelta += Time.deltaTime;
		if (_MoveDelta >= 0.7f)
		{
			// FinishStamp is called here directly, because after InitMove the following Next calls
			// FinishMove instead.
			_Finish();
			InitMove();
		}
	}

	private static readonly float _AnimSecAppear = 1f;
	private void InitStart()
	{
		_Update = UpdateStart;
		_Finish = FinishStart;

		// 始点にワープ
		Singleton<StageManager>.Instance.GetStart(out _Pos, out _Dir);
		transform.position = new Vector3(_Pos.X, 0f, _Pos.Y);

		// スポーンアニメーション
		_Appear.SetActive(true);
		_Mesh.gameObject.SetActive(false);
		_Timer = 0f;
	}
	private void UpdateStart()
	{
		_Timer += Time.deltaTime;
		// 終わったら通常モードへ移行
		if (_Timer >= _AnimSecAppear)
		{
			InitMove();
			_Appear.SetActive(false);
			_Mesh.gameObject.SetActive(true);
		}
	}
	private void FinishStart()
	{

	}
	private void InitSwitch()
	{
		_Update = UpdateSwitch;
		_Finish = FinishSwitch;
	}
	private void UpdateSwitch()
	{
		Singleton<StageManager>.Instance.Switch(_Pos);
		InitMove();
	}
	private void FinishSwitch()
	{

	}
	private void InitTurnRight()
	{
		_Update = UpdateTurnRight;
		_Finish = FinishTurnRight;
	}
	private void UpdateTurnRight()
	{
		var deltaOld = _MoveDelta;
		// Turns 90 degrees at twice per second, so in half a second; the mesh stays under the
		// turned root, and InitMove's world-to-local axis accounts for it.
		_MoveDelta = Mathf.Min(_MoveDelta + Time.deltaTime * 2f, 1f);
		var deltaTime = _MoveDelta - deltaOld;
		_RotRoot.rotation = Quaternion.Euler(0f, _RotRoot.localEulerAngles.y + deltaTime * 90f, 0f);
		if (_MoveDelta >= 1f)
		{
			_Dir = Utility.TurnRightDirection(_Dir);
			InitMove();
		}
	}
	private void FinishTurnRight()
	{

	}
	private Position _WarpPos;
	private void InitWarp()
	{
		_Update = UpdateWarp;
		_Finish = FinishWarp;
		_UpdateWarp = UpdateWarpBefore;

		_WarpPos = Singleton<StageManager>.Instance.GetWarpPos(_Pos);

		_Animator.SetBool("IsWarpIn", true);
		_Animator.SetBool("IsWarpOut", false);
	}
	private void UpdateWarp()
	{
		_UpdateWarp();
	}
	private void FinishWarp()
	{

	}
	private void UpdateWarpBefore()
	{
		var state = _Animator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName("warp_in") && state.normalizedTime >= 1f)
		{
			// A negative coordinate means no destination: the mesh is hidden, failure is reported
			// and the cube waits idle.
			if (_WarpPos.X < 0 || _WarpPos.Y < 0)
			{
				_UpdateWarp = UpdateWarpFailed;
				_Mesh.gameObject.SetActive(false);
				Failed();
			}
			else
			{
				_UpdateWarp = UpdateWarpAfter;
				// The entry cell drops now, since the cube leaves it by teleport rather than
				// through Next.
				if (Singleton<StageManager>.Instance.IsFallFloor(_Pos))
				{
					Singleton<StageManager>.Instance.FloorFall(_Pos);
				}
				_Pos = _WarpPos.Clone();
				transform.position = new Vector3(_WarpPos.X, 0f, _WarpPos.Y);
				_Animator.SetBool("IsWarpIn", false);
				_Animator.SetBool("IsWarpOut", true);
			}
		}
	}
	private void UpdateWarpAfter()
	{
		var state = _Animator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName("warp_out") && state.normalizedTime >= 1f)
		{
			_UpdateWarp = () => { };
			transform.position = new Vector3(_WarpPos.X, 0f, _WarpPos.Y);
			// The roll continues in the same _Dir from the destination cell.
			InitMove();
			_Animator.SetBool("IsWarpOut", false);
		}
	}
	private void UpdateWarpFailed()
	{

	}
}
