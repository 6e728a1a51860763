/// <summary>
/// Store module kinds from IOS (1) upward with None at 0; currencies are listed separately.
/// </summary>
public enum IAPModuleType
{
	None = 0,
	
    IOS = 1,
    Google,
    Tstore,
    Olleh,
    Uplus,
    Amazon,
}

public enum IAPCurrencyType {
    Dollar,
    Won,
    Yen,
}
