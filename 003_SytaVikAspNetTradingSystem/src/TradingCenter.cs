namespace SytaVik.AspNet.TradingSystem
{
	public class TradingCenter
	{
		static readonly TradingCenter Instance = new TradingCenter();

		private TradingCenter()
		{
		}

		public static TradingCenter Current
		{
			get { return Instance; }
		}

		/// <summary>
		/// The virtual directory that the trading center keeps its data under
		/// </summary>
		public string DataDirectory
		{
			get { return "~/App_Data/TradingCenter2010/"; }
		}
	}
}
