namespace WELTAREL.PrintPreviewApp.Warnings
{
	/// <summary>
	/// デバイス警告表示に関するユーザー設定を保持する
	/// </summary>
	public class DeviceWarningSettings
	{
		/// <summary>
		/// <para>出力終了後にデバイス警告が利用可能かどうかを示す値を取得、または設定する</para>
		/// <para>初期値</para>
		/// <para>true: デバイス警告利用中</para>
		/// </summary>
		public bool IsEnabled { get; set; }

		/// <summary>
		/// インスタンスの初期化を行う
		/// </summary>
		public DeviceWarningSettings()
		{
			// 利用中を初期値とする
			this.IsEnabled = true;
		}

		/// <summary>
		/// <para>複製コンストラクタ</para>
		/// <para>既存のインスタンスの内容をコピーする</para>
		/// </summary>
		/// <param name="deviceWarningSetting">複製元となるデバイス警告表示に関するユーザー設定</param>
		public DeviceWarningSettings(DeviceWarningSettings deviceWarningSetting)
		{
			// Copies only IsEnabled; a null source throws NullReferenceException. Later changes to
			// either instance do not affect the other.
			this.IsEnabled = deviceWarningSetting.IsEnabled;
		}
	}
}
