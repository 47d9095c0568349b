namespace BarcodeAddin
{
	/// <summary>
	/// The choices kept per host in SettingsX.xml or SettingsW.xml.
	/// </summary>
	public class BarcodeSettings
	{
		public string BarcodeType { get; set; }
		public bool Readable { get; set; }
		public bool CheckDigit { get; set; }
		public bool MaskBearer { get; set; }
		/// <summary>
		/// 0 to 3 for Short, Regular, Mid and Tall.
		/// </summary>
		public int FontHeight { get; set; }
		public double PointSize { get; set; }
	}
}
