namespace SydaNex
{
	public partial class VPNAgent
	{
		private unsafe void eh()
		{
			// Destroys and frees the block once; mClass is null after that.
			if (mClass != null)
			{
				Module1.ec((CSslvpnAgent*)mClass);
				Module1.delete(mClass);
				mClass = null;
			}
		}
	}
}
