/*
 * Holds the fixed first-stage tutorial script as a list of steps, each a command kind plus an
 * optional parameter whose type depends on the kind. TutorialManager reads the steps one by one
 * through Command and interprets each; an index past the end throws, and the manager treats that
 * as the end of the script.
 */
using System;
using System.Collections.Generic;

public class TutorialCommand
{

	/// <summary>
	/// Step kinds interpreted by TutorialManager.ExecCommand; TapButton, TapPanel, TapArrow,
	/// PutParts, DecideParts, WaitClear and WaitFailed end only once game code sets
	/// TutorialManager.IsEndAction.
	/// </summary>
	public enum Cmd
	{
		Text,						//テキスト
		TextTap,					//テキスト(タップあり)
		TextTapOnly,				//テキストタップのみ
		TextHide,					//テキスト非表示

		StartCube,					//キューブ移動

		ButtonOn,					//ボタンON(スタートボタン)
		ButtonOff,					//ボタンOFF(スタートボタン)

		TapNaviOn,					//タップナビ表示
		TapNaviOff,					//タップナビ非表示

		TapButton,					//ボタンタップ
		TapPanel,					//パネルタップ
		TapArrow,					//矢印タップ

		DecideParts,				//パーツ決定タップ
		PutParts,					//パーツ設置

		WaitClear,					//クリア待ち
		WaitFailed,					//失敗待ち

		ActClosePanel,				//パネル閉じる

		/// <summary>
		/// Parameter is a float number of seconds.
		/// </summary>
		Wait,						//指定秒数待に

		/// <summary>
		/// Parameter is the int font size.
		/// </summary>
		FontSize,					//フォントサイズ変更

		/// <summary>
		/// Restarts the stage through UIManager.TutorialStop, then the script continues.
		/// </summary>
		Reset,						//強制リセット
	}

	/// <summary>
	/// Buttons the tutorial can enable one at a time; while the tutorial runs,
	/// TutorialManager.IsActiveButton lets only the enabled one respond.
	/// </summary>
	public enum Button
	{
		Reset,
		ScreenShot,
		Start,
		Hint,
		Decide,
		Move,
		Delete,
		Close,
		NextWorld,
		WorldSelect,
		Back,
		Next,
		Stick,
		Stop,
		Rule,
		Arrow,

		/// <summary>
		/// Means no button is enabled; ButtonOff restores this value.
		/// </summary>
		None,
	}

	/// <summary>
	/// One script step.
	/// </summary>
	public class Data
	{
		public Cmd Command;
		/// <summary>
		/// The type depends on Command: a TutorialMessage.Def_T1 value for TextTap (null keeps the
		/// current text), a float[] {x, y} or {x, y, 0} for TapNaviOn where a third element makes y
		/// aspect-corrected, a Button for ButtonOn and TapButton, and a float in seconds for Wait
		/// and WaitFailed.
		/// </summary>
		public System.Object Param;
	}

	//===================================================
	//===================================================
	//===================================================
	private static List<Data> Tutorial1 = new List<Data>()
	{
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_0},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_1},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_2},
		new Data(){Command = Cmd.TextHide},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{1800,470}},
		new Data(){Command = Cmd.ButtonOn,Param = Button.Start},
		new Data(){Command = Cmd.TapButton,Param = Button.Start},
		new Data(){Command = Cmd.ButtonOff},
		new Data(){Command = Cmd.TapNaviOff},
		new Data(){Command = Cmd.StartCube},
		new Data(){Command = Cmd.WaitFailed,Param = 0.2F},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_3},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_4},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_5},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_6},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_7},
		new Data(){Command = Cmd.Reset},
		new Data(){Command = Cmd.TextHide},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{95,547}},
		new Data(){Command = Cmd.TapPanel,Param = 0},
		new Data(){Command = Cmd.TapNaviOff},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{960,845,0}},
		new Data(){Command = Cmd.PutParts,Param = new int[]{4,4}},
		new Data(){Command = Cmd.TapNaviOff},
		new Data(){Command = Cmd.Wait,Param = 0.5F},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_8},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_9},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_10},
		new Data(){Command = Cmd.TextHide},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{850,790,0}},
		new Data(){Command = Cmd.TapArrow,Param = Define.Direction.Left},
		new Data(){Command = Cmd.TapNaviOff},
		new Data(){Command = Cmd.Wait,Param = 0.5F},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_11},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_12},
		new Data(){Command = Cmd.TextHide},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{1800,470}},
		new Data(){Command = Cmd.ButtonOn,Param = Button.Start},
		new Data(){Command = Cmd.TapButton,Param = Button.Start},
		new Data(){Command = Cmd.ButtonOff},
		new Data(){Command = Cmd.TapNaviOff},
		new Data(){Command = Cmd.StartCube},
		new Data(){Command = Cmd.WaitClear},
		new Data(){Command = Cmd.Wait,Param = 1F},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_13},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_14},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_15},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_16},
		new Data(){Command = Cmd.FontSize,Param = 100},
		new Data(){Command = Cmd.TextTap,Param = TutorialMessage.Def_T1.T1_17},
		new Data(){Command = Cmd.TextHide},
		new Data(){Command = Cmd.TapNaviOn,Param = new float[]{1440,586,0}},
		new Data(){Command = Cmd.ButtonOn,Param = Button.NextWorld},
		new Data(){Command = Cmd.TapButton,Param = Button.NextWorld},
		new Data(){Command = Cmd.ButtonOff},
		new Data(){Command = Cmd.TapNaviOff},
	};

	//===================================================
	//===================================================
	//===================================================
	static TutorialCommand()
	{
	}

	/// <summary>
	/// Returns the step at index; an index past the end of the list throws.
	/// </summary>
	public static Data Command( int index )
	{
		return Tutorial1[index];
	}
}
