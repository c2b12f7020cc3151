/*
 * Runs the application as a tray-only form. Construction sets the UI language, upgrades settings,
 * detects a first install, checks the license and authorizes with Google behind a wait dialog,
 * exiting the process on failure. The tray icon's menu then drives one background sync task at a
 * time: each handler cancels the current task through the shared taskSyncToken and waits for it
 * before building a new one with createTask. The task loops over the saved SyncDetails, switches
 * the tray icon between the normal, syncing and error images in dicIcon, and saves the updated
 * details back to settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using gCalendarSync.ExtensionMethods;
using gCalendarSync.Google;
using log4net;
using LibGoogleTool;
using Microsoft.Win32;

namespace gCalendarSync
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        ///  logger
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 初回起動フラグ
        /// </summary>
        private static bool versionFirstFlag = LibGoogleTool.Properties.Settings.Default.FirstTime;

        /// <summary>
        /// アイコン種別
        /// </summary>
        private enum IconType {
            /// <summary>
            /// 通常
            /// </summary>
            Normal = 0,

            /// <summary>
            /// 同期中
            /// </summary>
            Sync = 1,

            /// <summary>
            /// エラー発生
            /// </summary>
            Error = 2
        }

        /// <summary>
        /// Tray icon images by state; the constructor fills all three keys, so lookups from
        /// Form1_Shown and the sync task always find an entry.
        /// </summary>
        private Dictionary<IconType, Icon> dicIcon = new Dictionary<IconType, Icon>();

        /// <summary>
        /// 同期タスク
        /// </summary>
        private Task taskSync;

        /// <summary>
        /// 同期タスクのキャンセル用トークン
        /// </summary>
        private CancellationTokenSource taskSyncToken;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMain()
        {
            // カルチャ設定（取れなかったら、en-US）
            Thread.CurrentThread.CurrentUICulture = clsOs.GetUILocale((eLang)Properties.Settings.Default.cmbLanguage_SelectedIndex);

            // フォームの初期化
            InitializeComponent();

            // アイコンの初期化
            this.dicIcon.Add(IconType.Normal, Properties.Resources.gCalendarSync);
            this.dicIcon.Add(IconType.Sync, Properties.Resources._041_Sort);
            this.dicIcon.Add(IconType.Error, Properties.Resources.gCalendarSyncError);

            // 初回起動フラグ
            bool makeGoogleLabelFlag = false;
            // 初回起動時
            if (LibGoogleTool.Properties.Settings.Default.FirstTime) {
                // バージョンアップ発生時
                Properties.Settings.Default.Upgrade();
                // Upgrade brings over the values saved by the previous installed version, so after
                // an update FirstTime becomes false and the block below is skipped; it stays true
                // only on a genuine first install.
                LibGoogleTool.Properties.Settings.Default.Upgrade();

                // もし初回起動用のFirstTimeがTrueなら
                if (LibGoogleTool.Properties.Settings.Default.FirstTime) {
                    // 初回起動は終わったのでfalseにセット
                    LibGoogleTool.Properties.Settings.Default.FirstTime = false;

                    // インストール日を今日に設定
                    LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today;

                    // ユーザ設定を保存
                    LibGoogleTool.Properties.Settings.Default.Save();

                    // versionFirstFlag was read from FirstTime by the static initializer before
                    // this constructor ran, so it stays true for this whole run even though the
                    // setting is now false. versionFirstFlag is also true right after an upgrade,
                    // whereas makeGoogleLabelFlag limits label creation to a genuine first
                    // install.
                    makeGoogleLabelFlag = true;
                }
            }

            // Vistaのセキュリティホール対応
            Util.CheckInstalled_KB2468871();

            // ライセンスの有効性をチェック
            try {
                License license = new License();
                // Only LicenseExpiredException ends the process here, with exit code -1; any other
                // exception from Check escapes the constructor.
                license.Check();
            } catch (LicenseExpiredException) {
                Environment.Exit(-1);
            }

            // Any exception escaping Execute, including one from label creation, ends the process
            // with exit code -1 before the form is ever shown.
            using (frmNetWait waitForm = new frmNetWait(this.Icon)) {
                try {
                    waitForm.Execute(() => {
                        var google = SingletonBase<Google.Google>.GetInstance();
                        try {
                            // Google接続処理
                            google.Authorize();
                        } catch (Exception) {
                            // A failed authorization is not retried; the process exits
                            // immediately.
                            Environment.Exit(-1);
                        }

                        if (makeGoogleLabelFlag) {
                            // GetCalendarId is used only as a probe and its result is discarded. A
                            // GoogleLabelNotFoundException means the configured calendar label is
                            // missing, and the label is then created.
                            try {
                                // ラベルの存在をチェック
                                google.GetCalendarId(Properties.Settings.Default.cmbGoogleCalendarLabelText);
                            } catch (GoogleLabelNotFoundException) {
                                // ラベルが無い場合はラベルを作成する
                                google.MakeCalendarLabel(Properties.Settings.Default.cmbGoogleCalendarLabelText);
                            }
                        }
                    });
                } catch (Exception) {
                    Environment.Exit(-1);
                }
            }

            // 初回起動時の場合
            if (versionFirstFlag || Properties.Settings.Default.SyncDetails == null) {
                // オプション画面へ飛ばす
                this.optionToolStripMenuItem.PerformClick();
            }

            // 更新確認を別スレッドで実行
            Task.Factory.StartNew(() => {
                // カルチャ設定（取れなかったら、en-US）
                Thread.CurrentThread.CurrentUICulture = clsOs.GetUILocale((eLang)Properties.Settings.Default.cmbLanguage_SelectedIndex);

                // 更新通知ウィンドウを表示する必要があるか確認する
                WebAccess.UpdateAccessCheckUpdate(WebAccess.MessageFlag.LazyThread, LibGoogleTool.Properties.Settings.Default.InstallDate, Properties.Resources.url_Download);
            });
        }

        /// <summary>
        /// ウィンドウ抑制
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = 0x80;         // タスク・マネージャに表示しない。 
                cp.Style = unchecked((int)0x90090000);
                // The window is created with zero width and height, and users reach the program
                // through the tray icon's menu.
                cp.Width = 0;
                cp.Height = 0;
                return cp;
            }
        }
        #region イベントハンドラ

        /// <summary>
        /// フォーム表示時イベントのハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // 常駐アイコンを表示
            this.notifyIcon1.Text = Application.ProductName;
            this.notifyIcon1.Visible = true;
            // The sync task later replaces this image with the syncing, normal or error one as
            // each pass runs.
            this.notifyIcon1.Icon = dicIcon[IconType.Normal];

            // 初回起動時は開始メッセージを表示
            if (versionFirstFlag) {
                // A timeout of 0 leaves how long the balloon stays visible to the system.
                this.notifyIcon1.ShowBalloonTip(0, Application.ProductName, Properties.Resources.msg_Start, ToolTipIcon.Info);
            }

            // 同期タスクの起動 (unless the first run's options dialog has started it already)
            this.taskSync = this.taskSync ?? createTask(Properties.Settings.Default.numSyncIntervalValue2);
            // Start is allowed only on a task in the Created state. A task started by the options
            // handler during construction is already running or finished, so this test avoids an
            // InvalidOperationException.
            if (this.taskSync.Status == TaskStatus.Created) this.taskSync.Start();
        }

        /// <summary>
        /// フォーム読み込み時イベントのハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void frmMainBase_Load(object sender, EventArgs e)
        {
            // パワーイベントをキャッチ
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
        }

        /// <summary>
        /// フォームクローズ時イベントのハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void frmMainBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 常駐アイコンを削除
            this.notifyIcon1.Visible = false;

            // パワーイベントのキャッチ開放
            Microsoft.Win32.SystemEvents.PowerModeChanged -= new Microsoft.Win32.PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
        }

        /// <summary>
        /// パワーイベント発生時のハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                // StatusChange and Suspend need no action; only Resume does work.
                case PowerModes.StatusChange:
                    // バッテリー残量の変化、AC電源の接続/切断時。
                    break;
                // Re-checking the license after waking catches a license that expired during sleep
                // without a restart; an expired license ends the process with exit code -1.
                case PowerModes.Resume:
                    // OSの準備ができた後。
                    // ライセンスの有効性をチェック
                    License license = new License();
                    try {
                        license.Check();
                    } catch (LicenseExpiredException) {
                        Environment.Exit(-1);
                    }

                    break;
                case PowerModes.Suspend:
                    // OSの中断の直前。
                    break;
            }
        }
        /// <summary>
        /// 同期メニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void syncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // タスクの停止
            if (this.taskSyncToken != null) {
                // Cancel only sets the flag. Wait then blocks the UI thread until the task reaches
                // its next half-second check, which can come only after any sync pass in progress,
                // because the sync loop itself does not test the token.
                this.taskSyncToken.Cancel();
                this.taskSync.Wait();
            }

            // 同期タスクの起動
            this.taskSync = createTask(0);
            // createTask(0) builds a one-shot task that skips the sleep, syncs once and ends, so
            // the Wait below returns when that pass completes; the UI thread is blocked meanwhile.
            this.taskSync.Start();

            // 処理の完了を待つ
            this.taskSync.Wait();

            // 時間をオブジェクトに設定
            this.taskSync = createTask(Properties.Settings.Default.numSyncIntervalValue2);
            // A fresh periodic task restarts the schedule, so the next automatic sync comes a full
            // interval after this manual one.
            this.taskSync.Start();
        }

        /// <summary>
        /// Google ToDo起動メニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void lauunchGoogleToDoWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start opens the URL from GetUrl with the shell's default handler.
            var google = SingletonBase<Google.Google>.GetInstance();

            // Google ToDo のURLを開く
            System.Diagnostics.Process.Start(google.GetUrl());
        }

        /// <summary>
        /// オブションメニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void optionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // タスクの停止
            if (this.taskSyncToken != null) {
                this.taskSyncToken.Cancel();
                this.taskSync.Wait();
            }

            // The dialog is modal and the sync task is already stopped, so no sync runs while
            // options are edited. InitFlag tells the dialog whether this is the first run of this
            // version.
            using (frmOption frm = new frmOption()) {
                frm.InitFlag = versionFirstFlag;
                frm.ShowDialog();
            }

            // 時間をオブジェクトに設定
            this.taskSync = createTask(Properties.Settings.Default.numSyncIntervalValue2);
            // The interval is read after the dialog closes, so a value changed there applies to
            // the new task at once. This handler also runs from the constructor on a first run,
            // before the form is shown.
            this.taskSync.Start();
        }

        /// <summary>
        /// アップデートの確認メニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 更新通知ウィンドウを表示する必要があるか確認する
            LibGoogleTool.Properties.Settings.Default.InstallDate = WebAccess.UpdateAccessCheckUpdate(WebAccess.MessageFlag.EventAccess, LibGoogleTool.Properties.Settings.Default.InstallDate, Properties.Resources.url_Download);

            // ユーザ設定を保存
            LibGoogleTool.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// バージョン情報メニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // バージョン表示
            using (var frm = new FrmAboutBox(Properties.Resources.url_Homepage)) {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// 終了メニュークリック処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベントパラメタ</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ユーザー設定の保存
            Properties.Settings.Default.Save();

            // タスクの停止
            if (this.taskSyncToken != null) {
                // Close then raises FormClosed, which hides the tray icon and detaches the
                // power-mode handler.
                this.taskSyncToken.Cancel();
                this.taskSync.Wait();
            }

            // フォームのClosed処理を呼び出す
            this.Close();
        }

        /// <summary>
        /// Sync wait Task
        /// </summary>
        /// <param name="waitTime">ウェイト時間</param>
        /// <returns>TASKオブジェクト</returns>
        private Task createTask(int waitTime)
        {
            // Returns an unstarted task; waitTime is in minutes, zero means one immediate sync,
            // anything else repeats until cancelled.
            // The token is created with the task, so the field the menu handlers cancel always
            // belongs to the task they then wait for.
            this.taskSyncToken = new CancellationTokenSource();
            // The lambda reads the taskSyncToken field at each check instead of capturing one
            // source, so it sees whichever source the field holds at that moment.
            return new Task(() => {
                try {
                    // キャンセルされるまで繰り返す
                    do {
                        logger.Info(string.Format("Sync wait {0} min.", waitTime));

                        // インターバルスリープする
                        int sleepTime = waitTime * 60 * 1000;
                        // The interval is slept in 500 ms steps so that cancellation is noticed
                        // within about half a second. For waitTime 5, sleepTime starts at 300000
                        // and the loop takes 600 passes; for 0 it is skipped and the sync starts
                        // at once.
                        while (sleepTime > 0) {
                            // キャンセルの要求が来たらExceptionを発生させる
                            this.taskSyncToken.Token.ThrowIfCancellationRequested();

                            // 0.5秒間スリープする
                            Thread.Sleep(500);

                            // 0.5秒減算する
                            sleepTime = sleepTime - 500;
                        }

                        // Any exception other than the two label errors, including one from the
                        // settings save, ends this pass with the error icon and an Info log entry.
                        // The loop then continues to the next interval, and the details list of
                        // that pass is not saved.
                        try {
                            // アイコンを同期中に変更
                            this.notifyIcon1.Icon = dicIcon[IconType.Sync];

                            List<SyncDetail> details = new List<SyncDetail>();
                            // The finally block keeps each detail in the list even when its sync
                            // fails for a missing Google or Outlook label. Such a failure is
                            // swallowed without logging, and the icon still returns to normal.
                            foreach (SyncDetail detail in Properties.Settings.Default.SyncDetails) {
                                try {
                                    detail.Sync();
                                } catch (GoogleLabelNotFoundException) {
                                } catch (OtulookLabelNotFoundException) {
                                } finally {
                                    // 詳細情報をリストに格納する
                                    details.Add(detail);
                                }
                            }

                            // 詳細情報を設定に格納する
                            Properties.Settings.Default.SyncDetails = details;
                            // The rebuilt list replaces SyncDetails and is saved, so whatever each
                            // detail's Sync changed persists across restarts.
                            Properties.Settings.Default.Save();

                            // アイコンを通常に変更
                            this.notifyIcon1.Icon = dicIcon[IconType.Normal];
                        } catch (Exception ex) {
                            // エラーログをだす
                            logger.Info(ex.ToString());

                            // アイコンをエラーに変更
                            this.notifyIcon1.Icon = dicIcon[IconType.Error];
                        }
                    } while (waitTime != 0);
                } catch (OperationCanceledException) {
                    // アイコンを通常に変更
                    this.notifyIcon1.Icon = dicIcon[IconType.Normal];

                    // Cancellation is caught inside the task, so the task ends normally and the
                    // handlers' Wait calls return without throwing an AggregateException.
                    logger.Info("Sync wait Cancel.");
                }
            });
        }

        /// <summary>
        /// ログの取出しメニューボタンがクリックされた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">ハンドラのデータ</param>
        private void getLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ログファイルがある場合
            string copyFileName = log4netAccessor.LogFileName;
            if (!File.Exists(copyFileName)) {
                // A missing log file only produces a message naming the expected path; nothing is
                // copied.
                MessageBox.Show(string.Format(Properties.Resources.msgLogFileNotExist, copyFileName));
                return;
            }

            // SaveFileDialog asks before overwriting by default, so the copy below passes true to
            // replace the chosen file.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // Fileのパスからファイル名を取得してセットする
                sfd.FileName = Path.GetFileName(copyFileName);

                //はじめに表示されるフォルダを指定する
                //指定しない（空の文字列）の時は、現在のディレクトリが表示される
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                //[ファイルの種類]に表示される選択肢を指定する
                //指定しないとすべてのファイルが表示される
                sfd.Filter = "All files(*.*)|*.*";

                //ダイアログボックスを閉じる前に現在のディレクトリを復元するようにする
                sfd.RestoreDirectory = true;

                //ダイアログを表示する
                if (sfd.ShowDialog() == DialogResult.OK) {
                    // コピーする
                    System.IO.File.Copy(copyFileName, sfd.FileName, true);
                }
            }
        }

        #endregion
    }
}
