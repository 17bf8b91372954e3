using UnityEngine;

/// <summary>
/// 定数
/// </summary>
public class Define
{
    /// <summary>
    /// パッケージ名
    /// </summary>
    public static readonly string PACKAGE_NAME = "com.app.magiccube";

    /// <summary>
    /// アプリ名
    /// </summary>
    public static readonly string APP_NAME = "MagicCube";

    /// <summary>
    /// Apple ID
    /// </summary>
    public static readonly string APP_ID = "YOUR_APPLE_APP_ID";

    /// <summary>
    /// バージョン
    /// </summary>
    public static readonly string VERSION = "1.4";

    /// <summary>
    /// セーブデータファイルパス
    /// </summary>
    public static readonly string SAVE_FILE = Application.persistentDataPath + "/savedata.bin";

    /// <summary>
    /// スクリーンショットのファイル保存場所
    /// </summary>
    public static readonly string PATH_FILE_SCREENSHOT = Application.persistentDataPath + "/ss.png";

    /// <summary>
    /// ステージサムネイル保存ディレクトリ
    /// </summary>
    public static string DIC_THUMBNAIL = Application.persistentDataPath + "/StageThumbnail";

    /// <summary>
    /// ステージサムネイル保存ファイルパス
    /// </summary>
    public static string PATH_STAGE_THUMBNAIL = DIC_THUMBNAIL + "/Stage{0}.png";

    /// <summary>
    /// アス比基準画面横
    /// </summary>
    public static readonly float BASE_SCREEN_WIDTH = 1920;

    /// <summary>
    /// アス比基準画面縦
    /// </summary>
    public static readonly float BASE_SCREEN_HEIGHT = 1080;

    /// <summary>
    /// ステージ数
    /// </summary>
    public static readonly int MAX_STAGE = 70;

    /// <summary>
    /// フィールドの横幅
    /// </summary>
    public static readonly int FLOOR_X = 14;

    /// <summary>
    /// フィールドの縦幅
    /// </summary>
    public static readonly int FLOOR_Y = 14;

    /// <summary>
    /// ストアURL
    /// </summary>
    public static readonly string STORE_PATH = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;

    /// <summary>
    /// シェア：アプリ名
    /// </summary>
    public static readonly string SHARE_APP_NAME = "MagicCube";

    /// <summary>
    /// シェア：ハッシュタグ
    /// </summary>
    public static readonly string SHARE_HASH_TAG = "#パズルゲーム  #MagicCube #CUBE";

    /// <summary>
    /// シェア：コメント　ヒント
    /// </summary>
    public static readonly string SHARE_MESSAGE_HINT = "のステージ{0}に挑戦中！";

    /// <summary>
    /// シェア：コメント　SS
    /// </summary>
    public static readonly string SHARE_MESSAGE_SS = "のステージSTAGE{0}";

    /// <summary>
    /// シェア：コメント　クリア
    /// </summary>
    public static readonly string SHARE_MESSAGE_CLEAR = "のステージ{0}クリア！";

    /// <summary>
    /// シェア：Vine URL
    /// </summary>
    public static readonly string SHARE_VINE_URL = "https://vine.co/v/exampleVideo";

    /// <summary>
    /// シェア：Twitterコメント
    /// </summary>
    public static readonly string SHARE_TWITTER_COMMENT = SHARE_APP_NAME + " {0} " + STORE_PATH + " " + SHARE_HASH_TAG + " " + SHARE_VINE_URL;

    /// <summary>
    /// シェア：Lineコメント
    /// </summary>
    public static readonly string SHARE_LINE_COMMENT = SHARE_APP_NAME + " " + STORE_PATH;

    /// <summary>
    /// シェア：Instagramコメント
    /// </summary>
    public static readonly string SHARE_INSTAGRAM_COMMENT = APP_NAME + "\n" + STORE_PATH;

    /// <summary>
    /// ステージ表示テキスト
    /// </summary>
    public static readonly string STAGE_NO = "{0:00}";

    /// <summary>
    /// ステージ表示テキスト　選択している時（∞から）
    /// </summary>
    public static readonly string STAGE_SELECT_NO = "{0:00}";

    /// <summary>
    /// ステージ挑戦確認テキスト
    /// </summary>
    public static readonly string STAGE_SELECT_CONFIRM = "STAGE{0:00}に挑戦しますか？";

    /// <summary>
    /// ステージ解放テキスト
    /// </summary>
    public static readonly string STAGE_RELEASE = "STAGE{0}～{1}が解放されました。";

    /// <summary>
    /// ヒント確認テキスト　シェアボタン使用時
    /// </summary>
    public static readonly string HINT_MESSAGE_SHARE = "動画を視聴するかシェアすると\nヒントを見る事ができます";

    /// <summary>
    /// ヒント確認テキスト　シェアボタン未使用時
    /// </summary>
    public static readonly string HINT_MESSAGE = "動画を視聴すると\nヒントを見る事ができます";

    /// <summary>
    /// レコメンド　テキスト
    /// </summary>
    public static readonly string TEXT_RECOMMEND_SHARE = "プレイありがとうございます！\n楽しさをSNSアイコンをタップして友達に広めよう！";

    /// <summary>
    /// レビュー　テキスト
    /// </summary>
    public static readonly string TEXT_REVIEW = "プレイ頂きありがとうございます！\nよろしければg+1を押していただき\nレビューで応援コメントを頂けると嬉しいです！";

    /// <summary>
    /// レビューボタン テキスト
    /// </summary>
    public static readonly string TEXT_REVIEW_YES = "レビューで応援する";

    /// <summary>
    /// レビュー拒否ボタン テキスト
    /// </summary>
    public static readonly string TEXT_REVIEW_NO = "断る";

    /// <summary>
    /// パーティトラック トラックID
    /// </summary>
    public static readonly int PARTY_TRACK_ID = 0;

    /// <summary>
    /// パーティトラック トラックキー
    /// </summary>
    public static readonly string PARTY_TRACK_KEY = "YOUR_PARTYTRACK_KEY";

    /// <summary>
    /// ADG メディアID
    /// </summary>
    public static readonly string ADG_ID = "YOUR_ADG_MEDIA_ID";

    /// <summary>
    /// ADG レクタングル　メディアID
    /// </summary>
    public static readonly string ADG_RECT_ID= "YOUR_ADG_RECT_MEDIA_ID";

    /// <summary>
    /// NEND　会員認証キー
    /// </summary>
    public static readonly string NEND_KEY = "YOUR_NEND_API_KEY";

    /// <summary>
    /// NEND スポットID
    /// </summary>
    public static readonly string NEND_ID = "YOUR_NEND_SPOT_ID";

    /// <summary>
    /// NENDゲーム画面　会員認証キー
    /// </summary>
    public static readonly string NEND_KEY_GAME = "YOUR_NEND_GAME_API_KEY";

    /// <summary>
    /// NENDゲーム画面　スポットID
    /// </summary>
    public static readonly string NEND_ID_GAME = "YOUR_NEND_GAME_SPOT_ID";

    /// <summary>
    /// Adstir メディアID
    /// </summary>
    public static readonly string ADSTIR_MEDIA_ID = "YOUR_ADSTIR_MEDIA_ID";

    /// <summary>
    /// Adstir スポットID
    /// </summary>
    public static readonly int ADSTIR_SPOT = 1;

    /// <summary>
    /// AdMob バナー　ユニットID
    /// </summary>
    public static readonly string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";

    /// <summary>
    /// AdMob バナーレクタングル　ユニットID
    /// </summary>
    public static readonly string ADMOB_RECTANGLE_ID = "YOUR_ADMOB_RECTANGLE_UNIT_ID";

    /// <summary>
    /// AdMob インタースティシャル　ユニットID
    /// </summary>
    public static readonly string ADMOB_INST_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    /// <summary>
    /// アモアド インタースティシャル　メディアID
    /// </summary>
    public static readonly string AMOAD_ID = "YOUR_AMOAD_MEDIA_ID";
    


    /// <summary>
    /// アドバイステキスト
    /// </summary>
    public static readonly string[] TIPS = {
        "もしかして「ワープは1度すれば十分」なんて勘違いしていませんか？",
        "方向転換も重要ですが、方向そのまま「ズラす」のも重要です",
        "オレンジパネルでできることは、大概緑と青で代用できたりします",
        "落下パネルの上にパネルを置くと、一度だけ身代わりになってくれます",
        "どこにワープさせるのか、それが肝心です",
        "例え同じ場所に戻ってきても、そこが緑パネルならさっきとは違う方向に進めますよね",
        "困ったら青パネルで強引に流し込んでやるのも「アリ」ですね",
    };

    /// <summary>
    /// ギミック解説テキスト
    /// </summary>
    public static readonly string[] GimmickTutorialText = {
        "スライドパネルはキューブの<color=#ff0000>進行方向を固定</color>したまま1マス移動させます",
        "ローテーションパネルはキューブの進行方向を右に90度回転させます",
        "ワープパネルはもう片方のパネルの場所にキューブを移動させます",
        "スイッチは全部押すと透明パネルを実体化します",
        "落下パネルは通過すると落下してしまいます\n<color=#ff0000>落下パネル上にパネルを設置すると身代りにできます</color>",
        "ゴーストパネルは自身の分身を生成します\n<color=#ff0000>分身はゴースト、スタンプパネルの影響を受けません</color>",
        "スタンプパネルはキューブの上面に色を塗れます\n<color=#ff0000>該当ステージは6面塗った状態でしかクリアできません</color>",
        "ボムキューブは、赤く明滅している面が床に接地するとゲームオーバーになります",
    };

    /// <summary>
    /// ギミック解説表示ステージ番号
    /// </summary>
    public static readonly int[] GimmickTutorialStageNo = {
        2,
        4,
        7,
        9,
        10,
        35,
        41,
        47,
    };

    /// <summary>
    /// Format for a tutorial frame resource path: {0} is the name of a GimmickTutorial enum value
    /// and {1} is the frame index from 0. For example Warp frame 3 becomes "UI/tutorial/Warp/3".
    /// </summary>
    public static readonly string PATH_GIMMICK_TUTORIAL = "UI/tutorial/{0}/{1}";

    /// <summary>
    /// 箱のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_BOX = "Prefab/box";

    /// <summary>
    /// スタート地点のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_START = "Prefab/start";

    /// <summary>
    /// ゴールのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_GOAL = "Prefab/goal";

    /// <summary>
    /// スタンプゴールのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_GOAL_STAMP = "Prefab/goal_stamp";

    /// <summary>
    /// 矢印のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_ARROW = "Prefab/arrow";
    
    /// <summary>
    /// コンベアのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_CONVEYOR = "Prefab/conveyor";

    /// <summary>
    /// 右回転のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_TURN_RIGHT = "Prefab/right_rotation";

    /// <summary>
    /// スイッチのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_SWITCH = "Prefab/switch";

    /// <summary>
    /// ワープのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_WARP = "Prefab/warp";    

    /// <summary>
    /// 配置不許可のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_DONTPUT = "Prefab/dont_put";

    /// <summary>
    /// 幽霊のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_GHOST = "Prefab/ghost";

    /// <summary>
    /// スタンプのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_STAMP = "Prefab/stamp";    

    /// <summary>
    /// 落下のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_FALL = "Prefab/fall";

    /// <summary>
    /// 透明のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_TRANSPARENT = "Prefab/transparent";
    
    /// <summary>
    /// チュートリアルナビ矢印のPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_TUTORIAL_NAVI = "Prefab/UI/navi";

    /// <summary>
    /// スタンプ_ギミックのPrefab
    /// </summary>
    public static readonly string PATH_PREFAB_STAMP_GIMMICK = "Prefab/stamp_gimmick";

    /// <summary>
    /// ステージ選択　ロック解除欲求メッセージのPrefab
    /// </summary>
    public static readonly string PATH_SELECT_LOCK_MSG = "Prefab/UI/StageSelectLockMessage{0}";

    /// <summary>
    /// クリアエフェクト
    /// </summary>
    public static readonly string PATH_EFT_CLEAR = "Prefab/mc_clear_eff";

    /// <summary>
    /// キラキラエフェクト
    /// </summary>
    public static readonly string PATH_EFT_KIRA = "Prefab/mc_kira_eff";

    /// <summary>
    /// アロー点灯マテリアル
    /// </summary>
    public static readonly string PATH_MAT_ARROW_ON = "Fbx/Materials/mc_cursor_arw_on";

    /// <summary>
    /// アロー消灯マテリアル
    /// </summary>
    public static readonly string PATH_MAT_ARROW_OFF = "Fbx/Materials/mc_cursor_off_mat";

    /// <summary>
    /// キューブゴーストマテリアル
    /// </summary>
    public static readonly string PATH_MAT_CUBE_GHOST = "Fbx/Materials/mc_clear_tex";



    /// <summary>
    /// 方向
    /// </summary>
    public enum Direction {
        /// <summary>
        /// 上
        /// </summary>
        Up,

        /// <summary>
        /// 右
        /// </summary>
        Right,

        /// <summary>
        /// 下
        /// </summary>
        Down,

        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 終了
        /// </summary>
        Max,
    }

    /// <summary>
    /// ギミック
    /// </summary>
    public enum Gimmick {
        /// <summary>
        /// Not a real tile. Placed below None so that the ordinals of every later member stay where
        /// they are.
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// ギミックなし
        /// </summary>
        None,

        /// <summary>
        /// キューブ初期位置：上
        /// </summary>
        StartUp,

        /// <summary>
        /// キューブ初期位置：右
        /// </summary>
        StartRight,

        /// <summary>
        /// キューブ初期位置：下
        /// </summary>
        StartDown,

        /// <summary>
        /// キューブ初期位置：左
        /// </summary>
        StartLeft,

        /// <summary>
        /// キューブ初期位置（爆弾）
        /// </summary>
        StartBombUp,

        /// <summary>
        /// キューブ初期位置（爆弾）：右
        /// </summary>
        StartBombRight,

        /// <summary>
        /// キューブ初期位置（爆弾）：下
        /// </summary>
        StartBombDown,

        /// <summary>
        /// キューブ初期位置（爆弾）：左
        /// </summary>
        StartBombLeft,

        /// <summary>
        /// ゴール位置
        /// </summary>
        Goal,

        /// <summary>
        /// 通常
        /// </summary>
        Normal,

        /// <summary>
        /// 配置不可
        /// </summary>
        DontPut,

        /// <summary>
        /// 透明
        /// </summary>
        Transparent,

        /// <summary>
        /// スイッチ
        /// </summary>
        Switch,

        /// <summary>
        /// コンベアベルト：上
        /// </summary>
        ConveyorUp,

        /// <summary>
        /// コンベアベルト：右
        /// </summary>
        ConveyorRight,

        /// <summary>
        /// コンベアベルト：下
        /// </summary>
        ConveyorDown,

        /// <summary>
        /// コンベアベルト：左
        /// </summary>
        ConveyorLeft,

        /// <summary>
        /// 矢印パネル：上
        /// </summary>
        ArrowUp,

        /// <summary>
        /// 矢印パネル：右
        /// </summary>
        ArrowRight,

        /// <summary>
        /// 矢印パネル：下
        /// </summary>
        ArrowDown,

        /// <summary>
        /// 矢印パネル：左
        /// </summary>
        ArrowLeft,

        /// <summary>
        /// ワープ
        /// </summary>
        Warp,

        /// <summary>
        /// 右回転
        /// </summary>
        TurnRight,

        /// <summary>
        /// ゴースト（カウント0：発生）
        /// </summary>
        GhostUp,

        /// <summary>
        /// ゴースト
        /// </summary>
        GhostRight,

        /// <summary>
        /// ゴースト
        /// </summary>
        GhostDown,

        /// <summary>
        /// ゴースト
        /// </summary>
        GhostLeft,

        /// <summary>
        /// スタンプパネル
        /// </summary>
        Stamp,

        /// <summary>
        /// 落下
        /// </summary>
        Fall,
    }

    /// <summary>
    /// ギミック解説の種別
    /// </summary>
    public enum GimmickTutorial {
        /// <summary>
        /// Each index here must match the same index in GimmickTutorialText and
        /// GimmickTutorialStageNo. Its ToString() name is also the resource folder for the tutorial
        /// frames, so renaming a member breaks the image lookup.
        /// </summary>
        Slide = 0,
        /// <summary>
        /// Index 1 pairs with stage 4 and with the rotation panel text.
        /// </summary>
        TurnRot,
        Warp,
        Switch,
        Fall,
        Ghost,
        Stamp,
        Bomb,
        /// <summary>
        /// Count sentinel. Adding a tutorial means adding an entry to both arrays above, in the
        /// same position.
        /// </summary>
        Max,
    }

    /// <summary>
    /// レイヤー
    /// </summary>
    public enum Layout {
        /// <summary>
        /// default
        /// </summary>
        Default = 1,

        /// <summary>
        /// 透明UI
        /// </summary>
        TransparentFX = 2,

        /// <summary>
        /// レイキャスト無視
        /// </summary>
        IgnoreReycast = 4,

        /// <summary>
        /// 水
        /// </summary>
        Water = 16,

        /// <summary>
        /// UI
        /// </summary>
        UI = 32,

        /// <summary>
        /// タップ阻止オブジェクト
        /// </summary>
        TapDummy = 1024,
        
        /// <summary>
        /// 矢印パネルのみ判定
        /// </summary>
        ArrowPanel = 2048,

        /// <summary>
        /// パネルの当たり判定
        /// </summary>
        PanelUI = 4096,

        /// <summary>
        /// 配置エリア
        /// </summary>
        PanelArea = 5120,
    }

    /// <summary>
    /// Kinds of panel the player places. Max is a count sentinel and not a real panel.
    /// </summary>
    public enum Panel {
        Arrow,
        Conveyor,
        Warp,
        TurnRight,
        Ghost,
        Stamp,

        /// <summary>
        /// Keep this last so it equals the number of panel kinds.
        /// </summary>
        Max,
    }

    /// <summary>
    /// タグ
    /// </summary>
    public enum Tag {
        /// <summary>
        /// 床
        /// </summary>
        Floor,

        /// <summary>
        /// 落下する床
        /// </summary>
        FloorFall,

        /// <summary>
        /// キューブ
        /// </summary>
        Cube,

        /// <summary>
        /// メインカメラ
        /// </summary>
        MainCamera,
    }
}
