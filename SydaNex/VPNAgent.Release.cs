namespace SydaNex
{
	public partial class VPNAgent
	{
		private unsafe void ReleaseAgent()
		{
			// Destroys and frees the block once; mClass is null after that.
			if (mClass != null)
			{
				Native.DestroyAgent((CSslvpnAgent*)mClass);
				Native.delete(mClass);
				mClass = null;
			}
		}
	}
}
