/*
 * Constant tables for the network protocol. The int ERROR_S_ codes travel as the payload of a
 * SYS_S_ERROR command, and the short ids are what Command.ReadCommandId returns. In
 * ANetworkClient, SYS_S_ ids are handled on receipt, SYS_H_ and H_ ids are sent, and the SYS_C_
 * ACK and validation ids go both ways. GetErrorMessage turns an error code into the text that
 * becomes the exception message shown to the user.
 */
namespace network {
    /// <summary>
    /// The ERROR_S_ values 100 to 102 have the same numbers as SYS_S_ ids, which is harmless: an
    /// error code is read with ReadInt only after a SYS_S_ERROR id.
    /// </summary>
    public class NetCommand {

		/*
         * エラーコマンド
         */

		/* ログインエラー */
		public const int ERROR_S_LOGIN=100;
        /* ロビー変更失敗 */
        public const int ERROR_S_FAILE_CHANGE_LOBBY=101;
        /* ログイン状態ではなかった */
        public const int ERROR_S_NOT_LOGIN=102;
        /* データ受信に失敗 */
        public const int ERROR_S_RECEIVE_PACKET=103;
        /* 多重ログイン */
        public const int ERROR_S_NIJUU_LOGIN=104;
        /* ログイン時に時間切れ */
        public const int ERROR_S_LOGIN_TIMEOUT=105;
        /* 処理に失敗 */
        public const int ERROR_S_VALIDATION=106;
        /* データ送信に失敗 */
        public const int ERROR_S_SEND_PACKET=107;
        /* コマンドが見つからなかった */
        public const int ERROR_S_NOT_FOUND_COMMAND=108;
        /* エラーの応答コマンド */
        public const int ERROR_S_ERROR_COMMAND=109;
        /* すでにログアウト済み */
        public const int ERROR_S_ALREADY_LOGOUT=110;
        /* ロビーの状態がおかしい */
        public const int ERROR_S_CREATE_LOBBY_STATE=111;
        /* 中断から再開に時間切れ */
        public const int ERROR_S_SUSPEND_TIMEOUT=112;
        /* 時間切れ */
        public const int ERROR_S_TIMEOUT=113;
        /* 無操作で時間切れ */
        public const int ERROR_S_TIMEOUT_NONE_OPERATION=114;
        /* フレンドの登録数を超えていた */
        public const int ERROR_S_LOGIN_FRIEND_OVER=115;
        /* 中断状態で復帰できない */
        public const int ERROR_S_SUSPEND_NIJUU_LOGINT=116;
        /** メンテ中 */
        public const int ERROR_S_MAINTENANCE=117;
        /* パッケージ名が違う */
        public const int ERROR_S_PACKAGE_NAME=118;
        /* ﾊﾞｰｼﾞｮﾝ検査非対応 */
        public const int ERROR_S_VERSION=119;
        /* ﾁｰﾄが入っている */
        public const int ERROR_S_CHEAT=120;
        /* 端末からのログイン */
        public const int ERROR_S_SYSTEM_USER_PASSWD=121;
        /* 国 */
        public const int ERROR_S_COUNTRY=122;
        
        /*
        * システムコマンド
        */
        /* サーバ OK */
		public const short SYS_S_ACCEPT_LOGIN=100;
        /* サーバからの返答 */
        public const short SYS_S_ACCEPT_LOGOUT=101;
        /* システムからのメッセージ ユーザ側のバナーなどを出力するもの */
        public const short SYS_S_SYSTEM_RESPONSE=102;
        /* エラー帰還あり */
        public const short SYS_S_ERROR=999;

        /* ログイン要求 */
        public const short SYS_H_REQUEST_LOGIN=200;
        /* ログアウト要求 */
        public const short SYS_H_REQUEST_LOGOUT=201;
        /* システムからのメッセージ */
        public const short SYS_H_SYSTEM_REQUEST=202;
        /* ACK */
        public const short SYS_C_ACK=300;
        /** 生きてるのかな要求がきた**/
        public const short SYS_C_REQUEST_VALIDATION=301;
        /** 生きてるのかな要求への応答**/
        public const short SYS_C_ACCEPT_VALIDATION=302;
        /*
         * ロビーコマンド
         */
        /** ユーザ情報の初期値（サーバから） */
        public const short S_ACCEPT_USER_INFO=400;
        /** サーバから要求 */
        public const short S_FRIEND_INFO=401;
        public const short S_FRIEND_STATE=402;
        public const short S_FRIEND_DISPOSE=403;
        /** 登録情報 */
        public const short S_FRIEND_SHINSEI=404;
        public const short S_FRIEND_TOUROKU_KANRYOU=405;
        /** チャットコメント受取り */
        public const short S_SEND_CHAT_COMMENT=406;
        /** フレンドリスト取得 */
        public const short S_GET_FRIEND_LIST=407;
        /** ロビーの番号 */
        public const short S_LOBBY_ID=410;
        public const short S_LOBBY_LIST=411;
        /** ロビー変更成功通知 */
        public const short S_LOBBY_CHANGE_ACCEPT=412;
        public const short S_MATCHING_COMPLETE=420;
        public const short S_MATCHING_CANCEL_ACCEPT=421;
        /** マッチング終了 */
        public const short S_MATCHING_FINISH=422;
        public const short S_MATCHING_FRIEND_INFO=423;
        public const short S_MATCHING_TIMEOUT=424;
        /** マッチング失敗 */
        public const short S_MATCHING_FAILED=425;
        /** ようこそ */
        public const short S_QUEST_START=430;
        public const short S_QUEST_UPDATE_HUMAN_STATE=431;
        public const short S_QUEST_KOUGEKI_REQUEST=432;
        public const short S_QUEST_DAMAGE=433;
        public const short S_QUEST_TARGET=434;
        public const short S_QUEST_BALLET=435;
        /** スキルを使った */
        public const short S_QUEST_USE_SKILL=436;
        
        /** ログイン時にユーザー情報を登録 */
        public const short H_REGIST_USER_INFO=500;
        /** 自分の状態を更新 */
        public const short H_UPDATE_STATE=501;
        /** デバイスID取得処理 */
        public const short H_FRIEND_GET_INFO=502;
        public const short H_FRIEND_SHINSEI=503;
        public const short H_FRIEND_TOUROKU_KANRYOU=504;
        /** チャット */
        public const short H_CHAT_SEND_MESSAGE=505;
        public const short H_GET_FRIEND_LIST=506;
        /** ロビーIDを取得 */
        public const short H_LOBBY_GET_LOBBY=510;
        public const short H_LOBBY_GET_LOBBY_LIST=511;
        /** ロビーを変更 */
        public const short H_LOBBY_CHANGE=512;
        /** マッチング開始要求 */
        public const short H_MATCHING_REQUEST=520;
        /** マッチングキャンセル */
        public const short H_MATCHING_CANCEL=521;
        /** マッチング終了 */
        public const short H_MATCHING_FINISH=522;
        /** マッチング時にフレンドリストを取得する */
        public const short H_MATCHING_GET_FRIEND_INFO=523;
        /** ようこそ */
        public const short H_QUEST_START_REQUEST=530;
        /// <summary>
        /// The H_QUEST_ ids 530 to 536 are the S_QUEST_ ids 430 to 436 plus 100, paired one for one
        /// by suffix.
        /// </summary>
        public const short H_QUEST_UPDATE_HUMAN_STATE=531;
        public const short H_QUEST_KOUGEKI_REQUEST=532;
        public const short H_QUEST_DAMAGE=533;
        public const short H_QUEST_TARGET=534;
        /** バレット */
        public const short H_QUEST_BALLET=535;
        /** スキル */
        public const short H_QUEST_USE_SKILL=536;
        
        /// <summary>
        /// Sent by ConnectRequestSuspend and ConnectRequestResume; those calls treat the command as
        /// done once it leaves the reliable buffer, with no reply id of its own.
        /// </summary>
        public const short H_SUSPEND=540;
        public const short H_RESUME=541;

        public const short H_NOP=542;

        /// <summary>
        /// The private constructor prevents instances; the class is used only through its constants
        /// and its static method.
        /// </summary>
        private NetCommand() {
        }
        
        /**
         * エラーメッセージを取得
         *
         * @param errorId
         * @return
         */
        public static string GetErrorMessage(int errorId) {
            // An if-else chain; the timeout codes 105, 112, 113 and 114 share one text, and codes
            // not listed, such as 120, get the generic text. Each result ends in a colon and the
            // code; Update then appends another colon and lastCmdId_, which is 999 for an error
            // command, so code 114 is shown as the timeout text followed by ":114:999".
            if (errorId == ERROR_S_LOGIN) {
                return "サーバーへのログインに失敗しました:"+errorId;
            } else if (errorId == ERROR_S_FAILE_CHANGE_LOBBY) {
				return "ロビーの変更に失敗に失敗しました:"+errorId;
            } else if (errorId == ERROR_S_LOGIN_TIMEOUT) {
				return "タイムアウトしました:"+errorId;
            } else if (errorId == ERROR_S_SUSPEND_TIMEOUT) {
				return "タイムアウトしました:"+errorId;
            } else if (errorId == ERROR_S_TIMEOUT) {
				return "タイムアウトしました:"+errorId;
            } else if (errorId == ERROR_S_TIMEOUT_NONE_OPERATION) {
				return "タイムアウトしました:"+errorId;
            } else if (errorId == ERROR_S_LOGIN_FRIEND_OVER) {
				return "接続数がいっぱいで接続できませんでした:"+errorId;
			} else if (errorId == ERROR_S_MAINTENANCE) {
			  return "メンテナンス中です:"+errorId;
			} else if (errorId == ERROR_S_VERSION) {
			  return "ﾊﾞｰｼﾞｮﾝｱｯﾌﾟしてください:"+errorId;
            }
            return "エラーが発生しました:"+errorId;
        }
	}
}
