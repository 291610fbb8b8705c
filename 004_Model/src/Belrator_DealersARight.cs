namespace Model
{
	/// <summary>
	/// Right entry with the same shape as Belrator_BRight: Etypeid, RightID and RState as strings
	/// that default to "".
	/// </summary>
	public class Belrator_DealersARight
	{
		private string _etypeid = "";

		private string _rightid = "";

		private string _rstate = "";

		private string _xiwamaxtime = "";

		public string xiwamaxtime
		{
			get
			{
				return _xiwamaxtime;
			}
			set
			{
				_xiwamaxtime=value;
			}
		}

		public string Etypeid
		{
			get
			{
				return this._etypeid;
			}
			set
			{
				this._etypeid = value;
			}
		}

		public string RightID
		{
			get
			{
				return this._rightid;
			}
			set
			{
				this._rightid = value;
			}
		}

		public string RState
		{
			get
			{
				return this._rstate;
			}
			set
			{
				this._rstate = value;
			}
		}
	}
}
