/// <summary>
/// The device's language choice dialog, handed to GameSplash.LanguageSelect when it closes.
/// </summary>
public class AndroidLanguageSelectBox
{
}
