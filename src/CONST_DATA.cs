/// <summary>
/// Holds compile-time constants shared across the program: caps on name, list, inventory and
/// message sizes, stat bounds, entity sizes, grid layout values, interval values, category bases
/// and fixed field lengths. The class is static and holds only const members, so it can't be
/// instantiated and has no state. C# copies each const value into every caller when that caller is
/// compiled, so changing a number here takes effect only in assemblies rebuilt against it.
/// </summary>
public static class CONST_DATA
{
	public const int MAX_NICKNAME = 19;

	public const int MAX_SERVERNAME = 64;

	public const int MAX_EQUIPMENT_SLOT_NUM = 3;

	public const int MAX_USERNAME = 36;

	public const int MAX_SESSIONKEY = 40;

	public const int MAX_SDK_TOKEN = 256;

	/// <summary>
	/// These three values are the start points of separate message ID ranges: 8192 (0x2000), 16384
	/// (0x4000) and 36864 (0x9000). Login IDs therefore have 8192 values before reaching the game
	/// range, and game IDs have 20480 values before reaching result codes.
	/// </summary>
	public const int Msg_Login_Begin = 8192;

	public const int Msg_Game_Begin = 16384;

	public const int Msg_ResultCode_Begin = 36864;

	public const int MAX_DEVOURCARD_SIZE = 5;

	public const int MAX_RANKUP_SIZE = 5;

	public const int MAX_STRENGTHEN_SIZE = 30;

	public const int Max_TIPS_SIZE = 13;

	public const int MAX_CARD_SELL_SIZE = 10;

	public const int MAX_NPCSKILL_NUM = 6;

	public const int MAX_REINFORCEMENTS_COUNT = 10;

	public const int MAX_FRIENDREINFORCEMENTS_COUNT = 5;

	public const int MAX_STRANGENESSREINFORCEMENTS_COUNT = 10;

	/// <summary>
	/// These three are uint, unlike their int neighbours. Mixing them with int operands widens the
	/// expression to long. The total of 15 equals the friend share of 5 plus the other share of 10.
	/// </summary>
	public const uint MAX_WEIWANGREINFORCEMENTS_COUNT = 15u;

	public const uint MAX_FRIENDWEIWANGREINFORCEMENTS_COUNT = 5u;

	public const uint MAX_STRANGENESSREINFOWEIWANGRCEMENTS_COUNT = 10u;

	public const int MAX_PLAYERBATTLEARRAY_COUNT = 5;

	public const int MAX_PLAYERBATTLEARRAY_SLOT_COUNT = 3;

	public const int MAX_IP_LEN = 32;

	public const int MAX_GOOD_NAME_LENGTH = 64;

	public const int MAX_LUACHAR_LEN = 100;

	public const int MAX_STRANGENGUIDE_COUNT = 11;

	/// <summary>
	/// Each stat has a MIN/MAX pair. Critical and block chance run from 0 to 10000. Critical value
	/// runs from 15000 to 40000 and block value from 1500 to 8000. Keep each MIN below its MAX when
	/// editing.
	/// </summary>
	public const int MIN_ATTACK = 0;

	public const int MIN_SPEED = 0;

	public const int MAX_SPEED = 69999;

	public const int MIN_CRITICAL = 0;

	public const int MAX_CRITICAL = 10000;

	public const int MIN_CRITICAL_VALUE = 15000;

	public const int MAX_CRITICAL_VALUE = 40000;

	public const int MIN_BLOCK = 0;

	public const int MAX_BLOCK = 10000;

	public const int MIN_BLOCKVALUE = 1500;

	public const int MAX_BLOCKVALUE = 8000;

	public const int LARGE_ENEMY_SIZE = 240;

	public const int MID_ENEMY_SIZE = 128;

	public const int SMALL_ENEMY_SIZE = 90;

	public const int SMALL_PLAYER_SIZE = 65;

	public const int LARGE_PLAYER_SIZE = 85;

	public const int MAX_NOTIFY_LENGTH = 200;

	public const int MAX_EXPLORE_LV = 10;

	public const int ROWNUM = 5;

	public const int ITEMHEIGTH = 210;

	public const int ITEMWIDTH = 215;

	/// <summary>
	/// ITEMX equals -2 × ITEMWIDTH. Five columns (ROWNUM) stepped by ITEMWIDTH from ITEMX fall at
	/// -430, -215, 0, 215 and 430, which is symmetric about zero.
	/// </summary>
	public const int ITEMX = -430;

	public const int ITEMY = 340;

	public const int MAX_MAIL_NUM = 50;

	public const int MAX_MAIL_TITLE_LEN = 27;

	public const int MAX_MAIL_CONTENT_LEN = 129;

	public const int MAX_FRIEND_COUNT = 40;

	public const int MAX_APPLYFRIEND_COUNT = 20;

	public const int MAX_BUYSTORE_COUNT = 15;

	public const int MAX_BUYBLACKMARKET_COUNT = 15;

	public const int MAX_ACTIVITYGOODS_COUNT = 31;

	public const int MAX_ACTIVITYVIP_COUNT = 15;

	public const int MAX_GUOGUANZHANJIANG = 15;

	public const int MAX_EQUIPMENT = 80;

	public const int TIME_EXPLORE_INTERVAL = 1800;

	public const int TIME_ENARGY_INTERVAL = 180;

	/// <summary>
	/// The intervals nest evenly: 86400 = 6 × 14400 = 12 × 7200 = 48 × 1800 = 480 × 180.
	/// </summary>
	public const int TIME_DIAMONDRECRUIT_INTERVAL = 86400;

	public const int TIME_FRIENDPOINTRECRUIT_INTERVAL = 14400;

	public const int TIME_REFRESHBLACKMARKET_INTERVAL = 7200;

	public const int MAX_TASKINFO_NUM = 50;

	/// <summary>
	/// Category bases rise as 10, 30, 80 and 100, leaving gaps of 20, 50 and 20. Each must fit in a
	/// byte, so no base can exceed 255.
	/// </summary>
	public const byte CA_CATEGORY_BASE = 10;

	public const byte CB_CATEGORY_BASE = 30;

	public const byte CG_CATEGORY_BASE = 80;

	public const byte CW_CATEGORY_BASE = 100;

	public const int MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT = 3;

	public const int MAX_PVP_PLAYER_LIST = 20;

	public const int MAX_PVP_RANKING_MAX = 50;

	public const int MAX_FOR_ONEBATTLE_COUNT = 6;

	public const int PAY_ORDER_SERIAL_MAX = 64;

	public const int PVP_COUNT = 5;

	/// <summary>
	/// A group of fixed length values, mostly 32, 20 or 16, with one length of 1.
	/// </summary>
	public const int SPR6_B_LEN = 32;

	public const int SPR6_g_Len = 1;

	public const int SPR6_N_Len = 32;

	public const int SPR6_s_Len = 32;

	public const int SPR6_unk3_Len = 16;

	public const int SPR6_A_Len = 32;

	public const int SPR6_M_Len = 20;

	public const int SPR6_CRCHASH_LEN = 20;

	public const int SPR6_unk_Len = 16;

	public const int MAX_SESSIONKEYCOUNT = 36;

	public const int SPR6_sessionkey_Len = 20;

	public const int MAX_TASKPRIZECARD_COUNT = 4;

	public const int MAX_TASKPRIZEITEM_COUNT = 4;

	public const int MAX_ACHIEVEMENTPRIZECARD_COUNT = 4;

	public const int MAX_ACHIEVEMENTPRIZEITEM_COUNT = 4;

	public const int MAX_CARD_SLOT_NUM = 100;

	public const int MAX_OPENCARDINVENTORY = 5;

	public const int MAX_ITEM_SLOT_NUM = 120;

	public const int MAX_ACTIVITYCARD_COUNT = 4;

	public const int MAX_ACTIVITYITEM_COUNT = 4;

	public const int MAX_RECRUITCARD_COUNT = 10;

	public const int MAX_RECRUITITEM_COUNT = 10;

	public const int MAX_DROPCARD_COUNT = 1;

	public const int MAX_DROPITEM_COUNT = 10;
}
