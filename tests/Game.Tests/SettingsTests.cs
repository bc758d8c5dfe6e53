using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class SettingsTests
	{
		// J29 and J32: the settings toggles are kept in the prefs and shown by their buttons; the links open their pages;
		// the quit menu closes (QuitGame itself ends the process and is not called).
		[Fact]
		public void SettingsTogglesLinksAndQuitMenu()
		{
			using (Play play = new Play())
			using (Tap tap = new Tap())
			{
				play.Booted();
				ObjectRefs.OtherRefs refs = ObjectRefs.instance.otherRefs;
				foreach ((string toggle, string key, GameObject on, GameObject off) in new[] {
					("ToggleSound", "Sound", refs.positiveBtns.sound, refs.negativeBtns.sound),
					("ToggleMusic", "Music", refs.positiveBtns.music, refs.negativeBtns.music),
					("ToggleChat", "Chat", refs.positiveBtns.chat, refs.negativeBtns.chat),
					("ToggleNotifications", "Notifications", refs.positiveBtns.notifications, refs.negativeBtns.notifications) })
				{
					play.Click("ObjAnimator " + toggle);
					Assert.Equal(0, MyPrefs.GetInt(key, 1));
					Assert.False(on.activeSelf);
					Assert.True(off.activeSelf);
					play.Click("ObjAnimator " + toggle);
					Assert.Equal(1, MyPrefs.GetInt(key, 0));
					Assert.True(on.activeSelf);
				}

				foreach ((string button, string url) in new[] { ("FacebookPage", GameConstants.FacebookPageLink),
					("PrivacyPolicy", GameConstants.PrivacyPolicyLink), ("Terms", GameConstants.TermsAndConiditionLink),
					("Slot", GameConstants.SlotURL), ("Help&Support", GameConstants.JoinCommunityLink) })
				{
					new GameObject(button);
					play.Click("Camera OpenURL " + button);
					Assert.StartsWith("[OpenURL] " + url + "\n", tap.From("[OpenURL]"));
					tap.Clear();
				}

				ObjManager.QuitMenuRefs.quitMenu.SetActive(true);   // as the back key opens it in the lobby
				play.Click("Camera CloseQuitMenu");
				Assert.False(ObjManager.QuitMenuRefs.quitMenu.activeSelf);
			}
		}

		// J31: the rate-us prompt comes every fourth start until the player says never (then every tenth).
		[Fact]
		public void RateUsFollowsTheStartCount()
		{
			using (Play play = new Play())
			using (Tap tap = new Tap())
			{
				PlayerPrefs.SetInt("PlayedTimes", 3);          // three earlier starts, tutorial done
				PlayerPrefs.SetInt("IsTutorialActive", 0);
				play.Booted();
				Assert.Equal(4, MyPrefs.GetInt("PlayedTimes", 0));

				play.Click("Camera RateUs");
				Assert.Equal(1, tap.Count("[Review] Bingo Live: Would you like to rate us."));
				ScreenHandler.instance.IsNever = true;
				play.Click("Camera RateUs");
				Assert.Equal(1, tap.Count("[Review]"));
			}
		}
	}
}
