using UnityEngine;
using System.Collections.Generic;
using System;

/**
 * ステージデータ保持クラス
 */
public class StageAsset : ScriptableObject
{
	public static readonly int VERSION = 1;

	/// <summary>
	/// Serialized into stage assets; field names and types must stay stable or saved stages lose
	/// data.
	/// </summary>
	[Serializable]
	public class PanelData
	{
		/// <summary>
		/// The count of one part type, indexed by Define.Panel; StageManager reads the Stamp entry
		/// to decide whether a stage is stamp-only.
		/// </summary>
		public int num;

		public PanelData() {
			this.num = 0;
		}
	}

	[Serializable]
	public class StageData
	{
		public Define.Gimmick Type = Define.Gimmick.Normal;

		public StageData(Define.Gimmick type) {
			this.Type = type;
		}
	}

	[Serializable]
	public class HintData
	{
		public Define.Gimmick Type = Define.Gimmick.Invalid;
		public Position Pos;

		public HintData(Define.Gimmick type, Position pos) {
			this.Type = type;
			// Cloned so the hint keeps its own position when the caller later changes pos.
			this.Pos = pos.Clone();
		}
	}

	[Serializable]
	public class Asset
	{
		public int Version = StageAsset.VERSION;
		public bool IsBombCube;
		/// <summary>
		/// Floor is row-major, FLOOR_Y by FLOOR_X: the cell (x, y) is at y * FLOOR_X + x.
		/// </summary>
		public PanelData[] Panel;
		public StageData[] Floor;
		public List<HintData> Hint;
	};

	public Asset Data;
}
