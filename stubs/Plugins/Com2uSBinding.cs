// Stand-in for the Com2uS hub plug-in binding (native SDK, not part of this build). Its only
// call sets the hub's screen orientation, which does nothing here.
public static class Com2uSBinding
{
	public static void SetHubOrientation(bool landscape)
	{
	}
}
