/*
 * Reads the English text files from beside the build and checks that strings are found by key in
 * each file after LoadJobjects and are gone after UnloadJobjects; it needs no scene, so it doesn't
 * use GameTest.
 */
using Xunit;

public class LanguageTests
{
	[Fact]
	public void TextIsReadByCodeFromEachFileUntilUnloaded()
	{
		LanguageTextCollection english = Program.LoadLanguage(Language.English);

		english.LoadJobjects();
		Assert.Equal("Off you go, then.", english.GetStringFromJobject("farewell", TextFileName.Rambler));
		Assert.Equal("Health is low.", english.GetStringFromJobject("lowHealth", TextFileName.BattleWarnings));

		english.UnloadJobjects();
		Assert.Null(english.GetJobject(TextFileName.Rambler));
	}
}
