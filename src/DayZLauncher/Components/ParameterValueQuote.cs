namespace CustomControls
{
	/// <summary>
	/// Sets whether a command-line parameter value gets quotes. QuotingStyle sets where they go.
	/// </summary>
	public enum ForceParameterQuotes
	{
		None,
		Auto,
		Forced
	}

	public enum QuotingStyle
	{
		Inner, // "Inner" means quote only the value:                        dayz.exe "-mod=@Mod1; @Mod2"
		Outer // "Outer" means quote the parameter name together with value: "dayz.exe -mod=@Mod1; @Mod2"
	}
}
