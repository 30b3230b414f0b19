/*
 * Abstract client that connects to a server over one UDP or TCP socket, logs in, then on each
 * frame moves data through the socket, dispatches the commands it receives and acknowledges
 * reliable ones. Outgoing commands are queued in an RUDPManager (rudp_) and flushed to whichever
 * sockets exist; reads and statistics go through GetActiveSocket, which prefers UDP. Blocking
 * exchanges such as login, logout, suspend and resume send a reliable command and poll in 100 ms
 * steps until it leaves rudp_'s reliable buffer, while _sequence_processing keeps the per-frame
 * Update out. Errors are stored in _exception and end in Stop, which logs out and then Close.
 * Subclasses supply PreUpdate and PostUpdate and may override ProcessingCommand for non-system
 * ids.
 */
using System;
using System.Linq;
using network.socket;
using java;
using java.lang;
using java.util;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using system;
using form;

namespace network {
	public abstract class ANetworkClient {
		/* データ */
		protected static main.AppData apdat_;

		/* 主に送受信データの管理 */
		public RUDPManager rudp_;

		/* ソケット */
		protected String ipOrHost_;
		protected int port_;
		/// <summary>
		/// StartTCP fills socketTcp_ and StartUDP fills socketUdp_; Close sets both back to null.
		/// </summary>
		protected SocketTCPClient socketTcp_;
		protected SocketUDPClient socketUdp_;

		/* ソケットの接続状態 */
		private const int SOCKET_STATE_CONNECT = 1;

		/* 処理要求が到達していない場合のリトライ回数 */
		protected const int RETRY_NUM = 30;

		/* 信頼性のあるコマンドを受信したか */
		protected bool receivedReliableCommand_;

        /// <summary>
        /// Holds -1 until a SYS_S_ACCEPT_LOGIN command supplies the server's connection number;
        /// Stop sends a logout only while it is not -1.
        /// </summary>
        protected long connectionId_;

        /// <summary>
        /// Time of the last receive that returned at least one packet; UpdateLiveValidation
        /// measures the silence from here in whole seconds.
        /// </summary>
        protected long lastReceivedMillsecond_ = 0;
        /// <summary>
        /// Bit set of the FLAG_LIVE_VALIDATION_ values below; it is set back to 0 whenever any
        /// packet arrives, which re-arms the 4-second probe.
        /// </summary>
        protected int flagLiveValidation_ = 0;
        protected const int FLAG_LIVE_VALIDATION_04 = 1;
        protected const int FLAG_LIVE_VALIDATION_10 = 2;

        /* 接続の成功/失敗 */
        private bool connectionActive_;

        /* ソケット通信のため  */
        private bool login_;

        /* 状態保持 */
        private int state_;

        /* 状態：エラー */
        public const int STATE_ERROR = -1;
        /* 状態：待機 */
        public const int STATE_WAIT = 0;
        /* 状態：ログイン */
        public const int STATE_LOGIN = 1;
        /* 状態：ログアウト */
        public const int STATE_LOGOUT = 2;
        /* 状態：終了 */
        public const int STATE_CLOSE = 3;

        /*必ず送信するコマンド処理中*/
        private bool _sequence_processing;

        /* デバック用ログをだすかどうか */
        public const bool DEBUG_LOG = false;

        /* 中断しているかどうか */
        private bool suspend_;

        // NETWORK
        /* エラー情報  */
        protected System.Exception _exception;
        /* エラー時の_errorId  */
        protected int  _errorId;

        // NETWORK
        /* エラー発生時のコマンドのID  */
        public static short lastCmdId_;

        // NETWORK
        /* 送信したサーバに対するシステム応答 */
        private static Vector<String> _system_response;

        /// <summary>
        /// Set by each StartUDP or StartTCP call before the socket is opened.
        /// </summary>
        protected long startMillsecond_=0;

        /// <summary>
        /// Set by Stop and read by GetSaisetuzokuKanouMadeAtoNannByou; a failed start stores 0
        /// here, so that method reports no wait.
        /// </summary>
        protected long stopMillsecond_=0;

        /// <summary>
        /// Depth of Handle calls in progress; Handle uses it so that only the outermost failing
        /// call stops the connection.
        /// </summary>
        public int _handling_num = 0;

        /// <summary>
        /// Called by Update(bool) on each pass that has a connected socket, before Handle and the
        /// receive step.
        /// </summary>
        abstract protected void PreUpdate();

        /// <summary>
        /// Called by Update(bool) after every received packet has been dispatched and before the
        /// ACK and liveness checks.
        /// </summary>
        abstract protected void PostUpdate();

        protected ANetworkClient() {
            apdat_=main.AppData.GetInstance();
        }
        /*
         * 中断状態を取得します。
         */
        public bool Suspend {
                get { return suspend_; }
                protected set { this.suspend_=value; }
        }
        /// <summary>
        /// The finalizer runs Stop, so a client that is still connected sends a logout when it is
        /// collected.
        /// </summary>
        ~ANetworkClient() {
            Stop();
        }

        /* 状態を変更 */
        private void ChangeState(int state) {
            this.state_=state;
        }

        /// <summary>
        /// Resets the state of one connection; it creates a new _system_response vector, which
        /// drops earlier responses, and it does not touch the sockets, login_ or suspend_.
        /// </summary>
        protected virtual void Init() {
            _system_response=new Vector<String>();

            _errorId=-1;
            _exception=null;

            connectionId_=-1;
            receivedReliableCommand_ = false;

            connectionActive_=false;
            _sequence_processing=false;

            startMillsecond_=0;
            stopMillsecond_=0;
            
            ChangeState(STATE_WAIT);
        }

        /*
         * UDPでサーバーに接続
         */

        /**
         * サーバへ接続する
         */
        public void StartUDP(String ipOrHost, int udpport, String passwd = "") {
            // An active connection is stopped (logged out and closed) before Init clears
            // connectionActive_.
            if (IsConnectionActive()) {
                Stop();
            }
            Init();
            // A new manager for each connection, so commands still buffered from an earlier
            // connection are not resent.
            this.rudp_=new RUDPManager();

            startMillsecond_=JSystem.CurrentTimeMillis();

            try {
                this.ipOrHost_=ipOrHost;
                this.port_=udpport;

                this.socketUdp_=new SocketUDPClient();
                // Login blocks until the server has answered or the retries run out, and throws
                // when the login did not succeed.
                this.socketUdp_.Connect(ipOrHost, udpport);

                Login(passwd);

            } catch (System.Exception ex) {
                // Cleanup on failure: a logout is attempted if a socket is still active, and an
                // error from that attempt is only logged so the original exception is the one
                // rethrown.
                try {
                    if(GetActiveSocket()!=null) {
                        /* ログアウト要求を送信 */
                        ConnectRequestLogout();
                    }
                } catch (System.Exception ex2) {
                    Log.Info(ex2);
                }
                if (socketUdp_ != null) {
                    socketUdp_.Close();
                }
                socketUdp_=null;

                // Keeps the first error; ConnectRequestLogin may already have stored the server's
                // error before this catch runs.
                if (this._exception == null) {
                    this._exception=ex;
                }

                Log.Error(ex);
                stopMillsecond_=0;
                throw ex;
            }

            // Login can return without throwing when a subclass overrides it, so the state reached
            // is checked here as well.
            if (state_!=ANetworkClient.STATE_LOGIN) {
                throw new System.Exception("ログイン失敗");
            }

            // The connection counts as active only after the login has succeeded.
            ConnectionActive(true);
        }
        /*
         * TCPでサーバーに接続
         */
		/**
         * サーバへ接続する
         */
        public void StartTCP(String ipOrHost, int tcpport, String passwd = "") {
            if (IsConnectionActive()) {
                Stop();
            }
            Init();
            this.rudp_=new RUDPManager();

            startMillsecond_=JSystem.CurrentTimeMillis();

            // The socket is opened and the login sent only while login_ is false; otherwise the
            // state check below decides the result, and Init has just set the state to STATE_WAIT.
            if (!login_) {
                try {
                    this.ipOrHost_=ipOrHost;
                    this.port_=tcpport;

                    this.socketTcp_=new SocketTCPClient();
                    this.socketTcp_.Connect(ipOrHost, tcpport);

                    Login(passwd);
                } catch (System.Exception ex) {
                    try {
                        if(GetActiveSocket()!=null) {
                            /* ログアウト要求を送信 */
                            ConnectRequestLogout();
                        }
                    } catch (System.Exception ex2) {
                        Log.Info(ex2);
                    }
                    // Same cleanup as in StartUDP, applied to the TCP socket.
                    if (socketTcp_ != null) {
                        socketTcp_.Close();
                    }
                    socketTcp_=null;

                    if (this._exception == null) {
                        this._exception=ex;
                    }

                    Log.Error(ex);
                    stopMillsecond_=0;
                    throw ex;
                }
            }

            if (state_!=ANetworkClient.STATE_LOGIN) {
                throw new System.Exception("ログイン失敗");
            }

            ConnectionActive(true);
        }
        // サーバへの登録済みつながっているポート情報
        public virtual String GetLocalEndPoint() {
            // Needs both a socket and an active connection; otherwise a fixed text is returned in
            // place of an endpoint.
            if (GetActiveSocket() != null && IsConnectionActive()) {
                return GetActiveSocket().GetLocalEndPoint();
            }
            return "接続していません";
        }

        // サーバのコネクション番号
        public long GetConnectionId() {
            return connectionId_;
        }
        /**
         * ログインを行う
         *
         * @return
         */
        protected virtual void Login(String passwd = "") {
            // The base login is one reliable login request; the result is read from state_ and not
            // from a return value.
            ConnectRequestLogin(passwd);
        }

        /**
         * コマンドを送信し、受信するまで待機する
         */
        private void SendCommandSequenceSystem(Command command, int retry_num=30) {
            // Runs the wait loop in system mode, so while it waits incoming commands reach only
            // ProcessingSystemCommand through SystemCommand and not the full Update path.
            SendCommandSequence(command, RETRY_NUM, true);
        }

        /**
         * コマンドを送信し、受信するまで待機する
         */
        public void SendCommandSequence(Command command, int retry_num=30) {
            // The public form waits through Update(true), so commands handled by subclasses are
            // dispatched while it waits.
            SendCommandSequence(command, retry_num, false);
        }

        /**
         * コマンドを送信し、受信するまで待機する
         */
        private void SendCommandSequence(Command command, int retry_num, bool system_command) {

            try {
                // While this is true, the per-frame Update(false) returns at once, so it does not
                // consume the packets this loop is polling for.
                this._sequence_processing=true;

                SendCommandReliable(command);
                // Each round pumps the socket, sleeps 100 ms and pumps again, then sleeps another
                // 100 ms if it had to send an ACK; with retry_num 30 that is 3 to 6 seconds of
                // sleeping before the timeout.
                for (int i=0; i<retry_num; i++) {
                    Handle();
                    if (system_command) {
                        SystemCommand();
                    } else {
                        Update(true);
                    }
                    JThread.Sleep(100);
                    Handle();
                    if (system_command) {
                        SystemCommand();
                    } else {
                        Update(true);
                    }

                    // The wait ends as soon as the command is no longer held in
                    // rudp_.reliable_buffer_; otherwise a reliable SYS_C_ACK is queued and the
                    // socket is polled again.
                    if (this.rudp_.reliable_buffer_.Contains(command)==false) {
                        break;
                    } else {
                        /* ACK在庫確認 */
                        Command ack_command=Command.MakeCommand(NetCommand.SYS_C_ACK);
                        SendCommandReliable(ack_command);
                        Handle();
                        if (system_command) {
                            SystemCommand();
                        } else {
                            Update(true);
                        }
                        JThread.Sleep(100);
                        Handle();
                        if (system_command) {
                            SystemCommand();
                        } else {
                            Update(true);
                        }
                    }
                }
            } catch (System.Exception ex) {
                // Any failure in the loop, including a SYS_S_ERROR thrown by
                // ProcessingSystemCommand, closes both sockets before the exception is passed on.
                Close();
                throw ex;
            }

            // The command is still buffered after every retry, so the exchange has timed out.
            if (this.rudp_.reliable_buffer_.Contains(command)) {
                this._sequence_processing=false;
                throw new System.Exception("タイムアウト");
            }

            try {
                // As in Update, a reliable command received while rudp_ reports no update is
                // answered with an ACK and one more poll before the method returns.
                if (receivedReliableCommand_) {
                    if (this.rudp_.IsUpdated() == false) {
                        // ack取得
                        Command ack_command=Command.MakeCommand(NetCommand.SYS_C_ACK);
                        SendCommandReliable(ack_command);
                        receivedReliableCommand_=false;
                        Handle();
                        if (system_command) {
                            SystemCommand();
                        } else {
                            Update(true);
                        }
                        JThread.Sleep(100);
                        Handle();
                        if (system_command) {
                            SystemCommand();
                        } else {
                            Update(true);
                        }
                    }
                }
            } catch (System.Exception ex) {
                Close();
                throw ex;
            }

            this._sequence_processing=false;
        }
            /*
         * ログイン信頼性のある通信
         */
		/**
         * ログインを行う
         *
         * @param passwd
         * @return
         */
        protected bool ConnectRequestLogin(String passwd = "") {
            // Payload order: friend id (long), package name, cheat flag, country code, password,
            // then a fixed short. The server reads the fields in this order, so reordering them
            // breaks the login.
            Command command=Command.MakeCommand(NetCommand.SYS_H_REQUEST_LOGIN);

            command.AddLong(system.friend.MyFriend.GetInstance().GetMyFriendID());
            command.AddString(IApplication.GetCurrentApp().GetPackageName());
            command.AddBoolean(BririlinService.GetInstance().IsCheater());
            command.AddString(JLocale.GetDefault().GetCountry());
            command.AddString(passwd);
            command.AddShort(101);
            command.Commit();

            try {

                // Success is signalled by a SYS_S_ACCEPT_LOGIN command, which
                // ProcessingSystemCommand turns into STATE_LOGIN during the wait.
                SendCommandSequenceSystem(command, ANetworkClient.RETRY_NUM);

            } catch (System.Exception ex) {
                // A timeout or a server error marks the state as an error and keeps the exception
                // for the rethrow below.
                ChangeState(ANetworkClient.STATE_ERROR);
                this._exception=ex;
            }

            // Any result other than STATE_LOGIN stops the connection and throws the stored
            // exception, or a generic one if none was stored.
            if (state_ != ANetworkClient.STATE_LOGIN) {
                Stop();
                if (this._exception != null) {
                    throw this._exception;
                } else {
                    throw new System.Exception("ログイン処理に失敗");
                }
            }

            return true;
        }
    /*
         * ログアウト
         */
		/**
         * ログアウトを行う
         *
         * @return
         */
        public bool ConnectRequestLogout() {

            // Keeps the per-frame Update out while the logout exchange runs.
            this._sequence_processing=true;

            // 残ってたら消す
            this.rudp_.reliable_buffer_.Clear();
            // Both queues are emptied, so the logout is the only reliable command the wait loop
            // has to see leave the buffer.
            this.rudp_.unreliable_buffer_.Clear();

            Command command=Command.MakeCommand(NetCommand.SYS_H_REQUEST_LOGOUT);

            try {

                // A failed or timed-out logout is ignored; the connection is closed below either
                // way.
                SendCommandSequenceSystem(command, ANetworkClient.RETRY_NUM);

            } catch (System.Exception) {
            }
            this._sequence_processing=false;

            // Close runs only while the connection is marked active; during a failed start Init
            // has already cleared that flag, and the start method closes its own socket instead.
            if (IsConnectionActive()) {
                Close();
            }

            return true;
        }
        /*
         * 状態管理
         */

        /**
         * 入力の準備を行う（サーバーに中断を要求します）
         *
         * @return
         */
        public void ReadyInputText() {
            // Returns without waiting: the suspend exchange runs on a new thread while holding the
            // lock on the NetController instance, and any error there is swallowed.
            if (this.Suspend) {
                return;
            }
            new JThread(delegate () {
                try {
                    NetController netCon=NetController.GetInstance();
                    lock (netCon) {
                        netCon.ConnectRequestSuspend();
                    }
                } catch (System.Exception) {
                }
            }
            ).Start();
            return;
        }

        /**
         * サーバーに中断を要求
         *
         * @return
         */
        public bool ConnectRequestSuspend() {
            // Already suspended: nothing is sent and true is returned.
            if (this.Suspend) {
                return this.Suspend;
            }
            Command command=Command.MakeCommand(NetCommand.H_SUSPEND);
            try {
                // If the exchange fails the connection is stopped and a new exception is thrown in
                // place of the original one.
                SendCommandSequence(command, RETRY_NUM);
            } catch (System.Exception) {

                Stop();
                throw new System.Exception("中断処理に失敗");

            }
            // Set only after the server has taken the command; while it is true,
            // UpdateLiveValidation keeps moving the silence clock forward so no timeout fires.
            this.suspend_=true;
            return true;
        }

        /**
         * サーバーに再開を要求
         *
         * @return
         */
        public bool ConnectRequestResume() {
            // There is no early return here, so H_RESUME is sent even when the client is not
            // suspended.
            Command command=Command.MakeCommand(NetCommand.H_RESUME);
            try {
                SendCommandSequence(command, RETRY_NUM);
            } catch (System.Exception) {
                Stop();
                throw new System.Exception("再開処理に失敗");
            }
            this.suspend_=false;
            return true;
        }
        /*
         * 基本操作
         */

        public virtual void Stop() {
            try {
                // A logout is sent only for a socket in the connected state (SOCKET_STATE_CONNECT)
                // and with a connection id assigned; the UDP and TCP checks are independent, and
                // each failure is only logged.
                if(this.socketUdp_!=null&&this.socketUdp_.State==SOCKET_STATE_CONNECT&&GetConnectionId()!=-1) {
                    ConnectRequestLogout();
                }
            } catch (System.Exception ex) {
                Log.Error(ex);
            }
            try {
                if (this.socketTcp_ != null && this.socketTcp_.State == SOCKET_STATE_CONNECT && GetConnectionId() != -1) {
                    ConnectRequestLogout();
                }
            } catch (System.Exception ex) {
                Log.Error(ex);
            }
            // Close runs whether or not a logout was sent; the stop time then starts the 10-second
            // reconnect countdown.
            Close();
            stopMillsecond_=JSystem.CurrentTimeMillis();
        }
        /* 閉じる */
        protected void Close() {
            // Each socket is closed inside its own try, so a failure on one still lets the other
            // close, and both fields are set to null regardless.
            try {
                if (this.socketUdp_ != null) {
                    socketUdp_.Close();
                }
            } catch (System.Exception ex) {
                Log.Error(ex);
            }
            this.socketUdp_=null;
            try {
                if (this.socketTcp_ != null) {
                    socketTcp_.Close();
                }
            } catch (System.Exception ex) {
                Log.Error(ex);
            }
            this.socketTcp_=null;

            // Resets the connection id and the state, so a later Stop sends no logout and Update
            // does nothing until the next start.
            this.connectionId_=-1;

            ChangeState(STATE_CLOSE);

            ConnectionActive(false);
        }

        /* コネクションがアクティブか */
        public bool IsConnectionActive() {
            return connectionActive_;
        }

        // 現在通信しているかどうか
        private void ConnectionActive(bool active) {
            connectionActive_=active;
        }

        /// <summary>
        /// Checks only that the socket object exists, not its connection state.
        /// </summary>
        public bool IsConnectedTCP() {
            return (socketTcp_!=null);
        }
        public bool IsConnectedUDP() {
            return (socketUdp_!=null);
        }
        public void Handle() {
            // Without any socket this is a no-op.
            if (this.socketUdp_ == null && this.socketTcp_ == null) {
                return;
            }
            // 送信処理などは想定外に遅くなることがあるので、ここでやる
            ASocketBase socket=GetActiveSocket();
            _handling_num++;
            try {
                if (socket != null) {
                    socket.Handle();
                }
			}catch(System.Exception ex) {
                // Only the outermost Handle call (count 1) stops the connection on failure; every
                // level rethrows, and the finally block restores the count on both paths.
                if (_handling_num == 1) {
                    Stop();
                }
                throw ex;
			} finally {
                _handling_num--;
            }
        }
        /*
         * 送受信処理
         */

        public ASocketBase GetActiveSocket() {
            // UDP takes precedence; when both sockets exist, reads, Handle and the shared
            // statistics use the UDP one.
            if (socketUdp_ != null) {
                return socketUdp_;
            }
            if (socketTcp_ != null) {
                return socketTcp_;
            }
            return null;
        }

        /* コマンドを格納して送信 規定値で送信　本来は複数指定から */
        public void SendCommand(params Command[] commands) {
            // The convenience overloads only choose the reliable flag; all of them end in the
            // batch forms below.
            this.SendCommand(false, commands);
        }
        /* コマンドを格納して送信 規定値で送信　本来は複数指定から */

		public void SendCommand(Vector<Command> commands) {
            this.SendCommand(false, commands);
        }

        /* コマンドを格納して送信　規定値で送信　本来は複数指定から */
        public void SendCommandReliable(params Command[] commands) {
            this.SendCommand(true, commands);
        }

        /* コマンドを格納して送信　規定値で送信　本来は複数指定から */

		public void SendCommandReliable(Vector<Command> command) {
            this.SendCommand(true, command);
        }

        /* コマンドを格納して送信 */
        public void SendCommand(bool reliable, params Command[] commands) {
			
            // Every command is queued into rudp_ before the single RequestSend call for the batch;
            // an empty array queues nothing but still calls RequestSend.
            for (int i=0; i<commands.Length; i++) {
                Command command=commands[i];
                // コマンドの追加
				if (reliable) {
					this.rudp_.AddReliableCommand(command);
				} else {
					this.rudp_.AddUnReliableCommand(command);
				}
            }

            // 送信したコマンドを送信する
            RequestSend();
        }
        /* コマンドを格納して送信 */

		public void SendCommand(bool reliable, Vector<Command> commands) {

			for (int i=0; i<commands.Size(); i++) {
				Command command=commands.ElementAt(i);
				// コマンドの追加
				if (reliable) {
					this.rudp_.AddReliableCommand(command);
				} else {
					this.rudp_.AddUnReliableCommand(command);
				}
			}
			
			// 送信したコマンドを送信する
			RequestSend();
		}

        /* 送信対象の数が送信対象数になったら送信を行う */
        public void RequestSend() {
			
			//TCP・UDPに送ってよいものを送る
			if (this.socketUdp_!=null) {
				// The whole manager is handed to each socket that exists, so with both sockets set
				// both are asked to send from the same queues.
				this.socketUdp_.RequestSend(rudp_);
			}
			if (this.socketTcp_!=null) {
				this.socketTcp_.RequestSend(rudp_);
			}
		}

        /**
         * サーバがらのデータを受信する
         * @param clear
         * @return
         */
        public Vector<Packet> GetReceivePacket(bool clear=false) {
            // Returns null when there is no socket; Update and SystemCommand call it only after
            // finding an active socket.
            if (this.socketUdp_ != null) {
                return this.socketUdp_.GetReceivePacket(clear);
            }
            if (this.socketTcp_ != null) {
                return this.socketTcp_.GetReceivePacket(clear);
            }
            return null;
        }

        /*---------- TCPの統計情報 ----------*/
        public long GetReceiveDataSizePerSecondTCP() {
            // The TCP and UDP statistics return 0 while their socket is null instead of failing.
            if (this.socketTcp_ == null) {
                return 0;
            }
            return this.socketTcp_.GetReceiveDataSizePerSecond();
        }

        public long GetReceiveDataSizeTotalTCP() {
            if (this.socketTcp_ == null) {
                return 0;
            }
            return this.socketTcp_.GetReceiveDataSizePerTotal();
        }

        public long GetSendDataSizeSecondTCP() {
            if (this.socketTcp_ == null) {
                return 0;
            }
            return this.socketTcp_.GetSendDataSizePerSecond();
        }

        public long GetSendDataSizeTotalTCP() {
            if (this.socketTcp_ == null) {
                return 0;
            }
            return this.socketTcp_.GetSendDataSizePerTotal();
        }
        /*---------- TCP ----------------------*/


        /*---------- UDPの統計情報 ----------*/
        public long GetReceiveDataSizePerSecondUDP() {
            if (this.socketUdp_ == null) {
                return 0;
            }
            return this.socketUdp_.GetReceiveDataSizePerSecond();
        }

        public long GetReceiveDataSizeTotalUDP() {
            if (this.socketUdp_ == null) {
                return 0;
            }
            return this.socketUdp_.GetReceiveDataSizePerTotal();
        }

        public long GetSendDataSizePerSecondUDP() {
            if (this.socketUdp_ == null) {
                return 0;
            }
            return this.socketUdp_.GetSendDataSizePerSecond();
        }

        public long GetSendDataSizeTotalUDP() {
            if (this.socketUdp_ == null) {
                return 0;
            }
            return this.socketUdp_.GetSendDataSizePerTotal();
        }
        /*---------- UDP ----------------------*/


        /*---------- UDP - TCPの共通統計情報 ----------*/
        public long GetReceivePacketPerSecond() {
            // The shared statistics come from GetActiveSocket, which means the UDP socket whenever
            // one exists.
            if (this.GetActiveSocket() == null) {
                return 0;
            }
            return this.GetActiveSocket().GetReceivePacketPerSecond();
        }

        public long GetReceivePacketPerTotal() {
            if (this.GetActiveSocket() == null) {
                return 0;
            }
            return this.GetActiveSocket().GetReceivePacketPerTotal();
        }

        public long GetSendPacketPerSecond() {
            if (this.GetActiveSocket() == null) {
                return 0;
            }
            return this.GetActiveSocket().GetSendPacketPerSecond();
        }

        public long GetSendPacketPerTotal() {
            if (this.GetActiveSocket() == null) {
                return 0;
            }
            return this.GetActiveSocket().GetSendPacketPerTotal();
        }

        /*
         * エラー管理
         */

        public bool IsError() {
            // Only a stored exception counts as an error; _errorId on its own does not.
            return (this._exception!=null);
        }

        public void ClearError() {
            this._exception=null;
            this._errorId=-1;
        }

        public int GetErrorId() {
            // サーバーからのエラーコード
            return this._errorId;
        }

        public System.Exception GetException() {
            return this._exception;
        }
        /*
         * 処理
         */

        /*
         * 毎回実行メソッド
         *
         */
        public void Update() {
            // A suspend sequence on ReadyInputText's thread holds the lock; this frame's update is
            // skipped until it ends.
            if (!System.Threading.Monitor.TryEnter(this)) {
                // Skipping a frame is not an error; the next call tries to take the lock again.
                return;
            }
            try {
                Update(false);
            } finally {
                // Releases the monitor taken by TryEnter, including when the update throws.
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// The frame path passes false; the sequence wait loop passes true, so that it can run
        /// while _sequence_processing is set.
        /// </summary>
        private void Update(bool sequence_processing) {
            if (this._sequence_processing && !sequence_processing) {
                return;
            }
            // Once a SYS_S_ACCEPT_LOGOUT has set STATE_LOGOUT, the next update closes the sockets
            // without reading further.
            if (IsConnectionActive() && state_ == STATE_LOGOUT) {
                Close();
                return;
            }

            try {
                ASocketBase socket=GetActiveSocket();
                // Nothing happens until the active socket reports the connected state (1).
                if (socket == null || socket.State != SOCKET_STATE_CONNECT) {
                    return;
                }

                PreUpdate();

                Handle();


                /* 受信処理 */
                Vector<Packet> packet_list=this.GetReceivePacket(true);
                // Any received packet counts as proof of life and clears the liveness flags.
                if (packet_list.Size() > 0) {
                    lastReceivedMillsecond_=JSystem.CurrentTimeMillis();
                    flagLiveValidation_ = 0;
                }
                for (int i=0; i<packet_list.Size(); i++) {
                    Packet packet=packet_list.ElementAt(i);
                    // For UDP only, a packet that rudp_.Update rejects is skipped, unless it
                    // carries a reliable SYS_S_ERROR command whose sequence differs from the
                    // packet's; that packet is still dispatched so the error surfaces. TCP packets
                    // are always dispatched.
                    if (socketUdp_ != null) {
                        if (rudp_.Update(packet) == false) {

                            // 途中抜けしている可能性もあるので、確認をする（そのまめ送るとハンドリングしてしまう）
                            bool ok=true;
                            Vector<Command> tmp=packet.GetCommandList();
                            for (int j=tmp.Size() - 1; j >= 0; j--) {
                                Command c=tmp.ElementAt(j);
                                if (c.Reliable == false) {
                                    continue;
                                }
                                if (c.Sequence == packet.Sequence) {
                                    continue;
                                }
                                // Mark, BeginRead and Reset let the command id be read without
                                // moving the read position that ProcessingCommand will use later.
                                c.Mark();
                                c.BeginRead();
                                short command_id=c.ReadCommandId();
                                c.Reset();
                                if (command_id == NetCommand.SYS_S_ERROR) {
                                    ok=false;
                                    break;
                                }
                            }

                            // エラーコマンドが含まれていなければコマンドの処理は行わない
                            if (ok) {
                                continue;
                            }
                        }
                    }
					
                    /* パケット内のコマンドを処理 */
                    ProcessingPacket(packet);
                }

                PostUpdate();

                // After a frame that received a reliable command, an ACK is sent unreliably if
                // rudp_ reports no update, then pushed out at once with Handle.
                if (this.receivedReliableCommand_) {
                    if (this.rudp_.IsUpdated() == false) {
                        // ack取得
                        Command ack_command=Command.MakeCommand(NetCommand.SYS_C_ACK);
                        SendCommand(ack_command);
                        this.receivedReliableCommand_=false;

                        Handle();
                    }
                }

                UpdateLiveValidation();
            } catch (System.Exception ex) {
                // Every failure in the frame stops the connection; only the first one is stored,
                // logged and shown as a dialog with the message, a colon and lastCmdId_. Later
                // failures are kept out of both until ClearError.
                try {
                    // 一度止める
                    Stop();
                } catch (System.Exception ex2) {
                    Log.Error(ex2);
                }
                if (this._exception == null) {
                    this._exception=ex;
                    Log.Error(ex);
                    FormManager.GetInstance().Push(SubForm.MakeDialog(ex.Message+":"+ANetworkClient.lastCmdId_));
                }
            }
        }

        private void UpdateLiveValidation() {
            if (this.suspend_) {
                // While suspended, the clock follows the current time, so the silence never
                // reaches the thresholds below.
                this.lastReceivedMillsecond_=JSystem.CurrentTimeMillis();
                return;
            }
            // Whole seconds of silence: 4500 ms gives 4, which triggers nothing; 5000 ms gives 5
            // and sends one validation request; 11000 ms gives 11 and stops the connection.
            long dif=(JSystem.CurrentTimeMillis() - this.lastReceivedMillsecond_)/1000;
            
			if (10 < dif) {
                Log.Info("##### 10 秒経過 ");
                this.flagLiveValidation_ |= FLAG_LIVE_VALIDATION_10;
                /* ボーッとしているのでクローズ */
				Stop();
			} else if (4 < dif) {
				// The bit allows one validation request per silent stretch; it is cleared when the
				// next packet arrives.
				if ((this.flagLiveValidation_ & FLAG_LIVE_VALIDATION_04) == 0) {
						Log.Info("##### 4 秒経過 ");
						this.flagLiveValidation_|=FLAG_LIVE_VALIDATION_04;

						/* 心臓が動いてるか確認メッセージ */
						Command command=Command.MakeCommand(NetCommand.SYS_C_REQUEST_VALIDATION);
						this.SendCommandReliable(command);
				}
			}
		}
		/*
         * 受信メッセージを処理
         *
         * @param packet
         */
		protected void ProcessingPacket(Packet packet) {
			// Two passes: a backward pass over the reliable commands whose sequence differs from
			// the packet's removes duplicates that rudp_ has already received and updates the ACK
			// bitfield, then a forward pass dispatches what is left in its original order.
			Vector<Command> command_list=packet.GetCommandList();
			// Holds the command last kept by the backward scan, that is, the nearest later one in
			// the list.
			Command receive_flag=null;
			// Walking backwards lets RemoveElementAt(i) drop an element without shifting the
			// indices still to be visited.
			for (int i=command_list.Size() - 1; i >= 0; i--) {
				Command command=command_list.ElementAt(i);
				if (command.Reliable == false) {
					continue;
				}
				if (command.Sequence == packet.Sequence) {
					continue;
				}
				command.Mark();
				command.BeginRead();
				short command_id=command.ReadCommandId();
				command.Reset();
				// Error commands are never removed as duplicates, so they always reach
				// ProcessingCommand and throw.
				if (command_id == NetCommand.SYS_S_ERROR) {
					continue;
				}
				// エラーはとばす
				if (command.Sequence < packet.Sequence) {
					// シーケンス更新
					if (rudp_.IsAlreadyReceive(command.Sequence) == true) {
						command_list.RemoveElementAt(i);
						continue;
					}
					// The bitfield is updated only when the nearest later kept command has a
					// different sequence, so a run of commands that share a sequence updates it
					// once, and the last kept command, met first, never does.
					if (receive_flag != null && receive_flag.Sequence != command.Sequence) {
						rudp_.UpdateAckBitfield(command.Sequence);
					}
				}
				receive_flag=command;
			}
			// Dispatch order matches the order inside the packet, not the backward scan.
			for (int i = 0; i < command_list.Size(); i++) {
				Command command=command_list.ElementAt(i);
				ProcessingCommand(packet, command);
			}
        }

        /* 受信[送信前が多い]メッセージを処理 */
		protected virtual bool ProcessingCommand(Packet packet, Command command) {
            // The base class handles only system ids; an override that receives any other id gets
            // false back from this call.
            return ProcessingSystemCommand(command);
        }

        /* システムからのコマンド */
        public bool ProcessingSystemCommand(Command command) {
            command.Mark();
            command.BeginRead();

            short command_id=command.ReadCommandId();
            // Stored in a static field before anything can throw, so Update's error dialog can
            // show which command id failed.
            ANetworkClient.lastCmdId_=command_id;

            // Makes Update or the sequence loop send an ACK after this command.
            if (command.Reliable) {
                receivedReliableCommand_ = true;
            }

            bool used=true;
            /* データ取得 */
            if (command_id == NetCommand.SYS_S_ERROR) {
                // エラーはサーバ側の対応とする
                // エラーコードと意味テーブル
                int error_code=command.ReadInt();
                // The server's error code is kept for GetErrorId, and the exception text comes
                // from NetCommand.GetErrorMessage; the throw leaves this method before the Reset
                // below.
                this._errorId = error_code;
                throw new System.Exception(NetCommand.GetErrorMessage(error_code));
            } else if (command_id == NetCommand.SYS_S_ACCEPT_LOGIN) {
                // コネクション番号を登録
                connectionId_ = command.ReadLong();

                // This state change is what StartUDP, StartTCP and ConnectRequestLogin check to
                // decide whether the login succeeded.
                ChangeState(STATE_LOGIN);
            } else if (command_id == NetCommand.SYS_S_ACCEPT_LOGOUT) {
                ChangeState(STATE_LOGOUT);
            } else if (command_id == NetCommand.SYS_C_ACK) {
            } else if (command_id == NetCommand.SYS_C_REQUEST_VALIDATION) {
                Command res=Command.MakeCommand(NetCommand.SYS_C_ACCEPT_VALIDATION);
                // The reply to the server's liveness probe is sent unreliably.
                SendCommand(res);
            } else if (command_id == NetCommand.SYS_C_ACCEPT_VALIDATION) {
            } else if (command_id == NetCommand.SYS_S_SYSTEM_RESPONSE) {
                // システムからの返答があった場合

                String system_text=command.ReadString();
                // Newest first, capped at 10: the 11th insert removes the oldest entry from the
                // end.
                _system_response.InsertElementAt(system_text, 0);

                if (_system_response.Size() > 10) {
                    _system_response.RemoveElementAt(_system_response.Size() - 1);
                }
            } else {
                // Unknown ids return false and their read position is restored below.
                used=false;
            }

            // Returns the read position to the Mark set at the top, so the same command can be
            // read again.
            command.Reset();
            return used;
        }

        /// <summary>
        /// Used by the system wait loop: it reads straight from the active socket and passes every
        /// command to ProcessingSystemCommand, without ProcessingPacket's duplicate filter.
        /// </summary>
        private void SystemCommand() {
            ASocketBase socket=GetActiveSocket();
            if (socket == null) {
                return;
            }
            // システムコマンドだけ処理する
            Vector<Packet> packet_list=socket.GetReceivePacket(true);
            if (packet_list.Size() > 0) {
                lastReceivedMillsecond_=JSystem.CurrentTimeMillis();
                flagLiveValidation_ = 0;
            }

            for (int i=0; i<packet_list.Size(); i++) {
                Packet packet=packet_list.ElementAt(i);
                if (socketUdp_ != null) {
                    // Unlike Update, a UDP packet rejected by rudp_ is dropped whole here, even
                    // when it carries an error command.
                    if (rudp_.Update(packet) == false) {
                        continue;
                    }
                }
                Vector<Command> command_list=packet.GetCommandList();
                for (int j=0; j<command_list.Size(); j++) {
                    Command command=command_list.ElementAt(j);
                    ProcessingSystemCommand(command);
                }
            }
		}
		/*
         * 送信履歴を取得
         * @return
         */
		public Vector<String> GetSystemResponseText() {
            // Returns the static vector itself, shared by all clients; the next Init replaces it,
            // so an old reference no longer sees new responses.
            return _system_response;
        }

        public long GetStopMillSecond() {
            return this.stopMillsecond_;
        }

        public long GetStartMillSecond() {
            return this.startMillsecond_;
        }

        /// <summary>
        /// Seconds left in the 10-second window after the last Stop, clamped at 0; for example a
        /// stop 3500 ms ago gives 10 - 3 = 7, and 0 is returned when stopMillsecond_ is 0.
        /// </summary>
        public long GetSaisetuzokuKanouMadeAtoNannByou() {
            if (this.stopMillsecond_ <= 0) {
                return 0;
            }
            long dif=10 - (JSystem.CurrentTimeMillis() - this.stopMillsecond_)/1000;
            if (dif < 0) {
                dif=0;
            }
            return dif;
        }
    }
}
