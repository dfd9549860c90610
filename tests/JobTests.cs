/*
 * Each test builds a Host at a level, feeds it typed commands as a player would give them, and
 * asserts on the report lines that Run returns. House skips the opening chat, Run joins several
 * commands' reports, Hide plays the bubbles' disable events, and Lines picks out the spoken lines.
 * The engine keeps its levels, objects and input in static state, so the tests must not run in
 * parallel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, driven through the example's commands.
public class JobTests {
	// Level 2 after its opening chat, with the touch buttons shown.
	internal static Host House() {
		Host host = new Host(2);
		// The first chat line appears on the 100th frame after the load; the opening-chat test
		// shows that 13 Hide rounds leave buttonAction hidden and the 14th shows it.
		host.Run("wait 100");
		Hide(host, 14);
		return host;
	}

	internal static List<string> Run(Host host, params string[] commands) {
		return commands.SelectMany(host.Run).ToList();
	}

	// The shown bubble hides itself through its animation event, count times, each followed by a frame.
	internal static List<string> Hide(Host host, int count) {
		List<string> said = new List<string>();
		for (int i = 0; i < count; i++) {
			// Both bubbles get DisableMe each round, so the caller need not know which one is
			// shown.
			said.AddRange(Run(host, "event textblue DisableMe", "event textpink DisableMe", "wait 1"));
		}
		return said;
	}

	internal static List<string> Lines(List<string> output) {
		// Keeps the text after the first ": ", so "textblueline1 text: why is the light out? :("
		// gives "why is the light out? :(".
		return output.Where(line => line.Contains("line1 text: ")).Select(line => line.Substring(line.IndexOf(": ") + 2)).ToList();
	}

	[Fact]
	public void SplashMovesOnToTheMenu() {
		Host host = new Host(0);
		// The constructor's frame loaded level 0; 149 more frames do not load the menu and the
		// 150th does.
		Assert.DoesNotContain("level 1 loaded", host.Run("wait 149"));
		Assert.Contains("level 1 loaded", host.Run("wait 1"));

		// Level 3 is registered straight on the static Application, outside the Host, to check
		// that a counter of 0 asks for no load in 300 frames.
		Application.RegisterLevel(3, () => new GameObject("splash").AddComponent<Splash>().counter = 0);
		Application.LoadLevel(3);
		Application.RunFrame();
		Assert.DoesNotContain(true, Enumerable.Range(0, 300).Select(i => Application.RunFrame()).ToList());
	}

	[Fact]
	public void ButtonNewGameSkipsTheSplash() {
		Host host = new Host(0);
		Assert.DoesNotContain("level 1 loaded", host.Run("click MainCamera"));
		Assert.Contains("level 1 loaded", host.Run("click buttonNewGame"));
	}

	[Fact]
	public void MainMenuOpensPanelsAndEscapeClosesAboutFirst() {
		Host host = new Host(1);
		host.Run("wait 1");
		// One frame of the menu sets the screen to 1280 by 720, full screen.
		Assert.True(Screen.width == 1280 && Screen.height == 720 && Screen.fullScreen);
		Assert.Contains("aboutScreen: shown", host.Run("click buttonAbout"));
		Assert.Contains("settingScreen: shown", host.Run("click buttonSetting"));
		// The exact lists show each Escape closes one panel, about before setting, and changes
		// nothing else.
		Assert.Equal(new[] { "aboutScreen: hidden" }, host.Run("key Escape"));
		Assert.Equal(new[] { "settingScreen: hidden" }, host.Run("key Escape"));
		Assert.Contains("level 2 loaded", host.Run("click buttonNew"));
	}

	[Fact]
	public void AboutPanelClosesOnlyOnItsButton() {
		Host host = new Host(1);
		host.Run("click buttonAbout");
		Assert.DoesNotContain("aboutScreen: hidden", host.Run("click buttonSetting"));
		Assert.Contains("aboutScreen: hidden", host.Run("click aboutClose"));
	}

	[Fact]
	public void SettingPanelCloses() {
		Host host = new Host(1);
		host.Run("click buttonSetting");
		Assert.Contains("settingScreen: hidden", host.Run("click settingClose"));
	}

	[Fact]
	public void OpeningChatShowsEachLineOnceTheLastIsHiddenThenTheButtons() {
		Host host = new Host(2);
		Assert.DoesNotContain("textblue: shown", host.Run("wait 99"));
		// The 100th frame shows the first line, and the next five frames report nothing.
		Assert.Equal(new[] { "why is the light out? :(" }, Lines(host.Run("wait 1")));
		Assert.Empty(host.Run("wait 5"));
		List<string> said = Hide(host, 13);
		// Thirteen rounds give thirteen lines from both speakers and leave buttonAction hidden.
		Assert.DoesNotContain("buttonAction: shown", said);
		Assert.Equal(new[] { "oh, yeah :(", "What Do We Do Now?", "What if we go out then?", "OK, That’s good idea!", "oh shit! ", "I'll looking for it,",
			"Yeah, I’m always waiting", "Look carefully,", "OK. I’ll try", "Jeff,", "Read and Understand", "maybe", "okay my Future :*" }, Lines(said));
		Assert.Contains("textpink: shown", said);
		Assert.Contains("buttonAction: shown", Hide(host, 1));
	}

	[Fact]
	public void WalkingMovesTurnsAndStopsAtTheEdges() {
		Host host = House();
		// Seven touched frames move 0.5 a step down to -2 in four steps and stay there; the lifted
		// eighth frame stops the sound and the walk.
		List<string> left = host.Run("hold buttonLeft 7");
		Assert.Equal(new[] { "Player position: (-0.5, 0)", "Player position: (-1, 0)", "Player position: (-1.5, 0)", "Player position: (-2, 0)" },
			left.Where(line => line.StartsWith("Player position")));
		Assert.Contains("playerSprite scale: (-1, 1)", left);
		Assert.Equal(new[] { "Player sound: playing", "Player sound: stopped" }, left.Where(line => line.StartsWith("Player sound")));
		Assert.Equal(new[] { "playerSprite iswalking: True", "playerSprite iswalking: False" }, left.Where(line => line.Contains("iswalking")));
		// From -2, twelve touched frames are more than the eight steps needed to stop at 2.
		List<string> right = host.Run("hold buttonRight 12");
		Assert.Contains("playerSprite scale: (1, 1)", right);
		Assert.Equal("Player position: (2, 0)", right.Last(line => line.StartsWith("Player position")));
	}

	[Fact]
	public void JumpingPushesUpUntilTheGroundIsHit() {
		Host host = House();
		List<string> jump = host.Run("tap buttonAction");
		Assert.Contains("Player force 1: (0, 300)", jump);
		Assert.Contains("playerSprite isjumping: True", jump);
		// Off the ground a second tap adds no force; hitting Floor1 again allows one.
		Assert.DoesNotContain("Player force 2: (0, 300)", Run(host, "leave Floor1", "tap buttonAction"));
		Assert.Contains("playerSprite isjumping: False", host.Run("hit Floor1"));
		Assert.Contains("Player force 2: (0, 300)", host.Run("tap buttonAction"));
	}

	[Fact]
	public void StairsClimbToASolidFloorAndGoDownAtAQuarter() {
		Host host = House();
		Assert.Contains("buttonUp: shown", host.Run("enter StairSteper"));
		// 8 is the goingUpStrength that BuildHouse sets.
		Assert.Contains("Player velocity: (8, 0)", Run(host, "tap buttonAction", "exit StairSteper", "enter Floor2"));
		List<string> top = host.Run("enter StairStoper");
		Assert.Contains("Floor2 collider: solid", top);
		Assert.Contains("buttonDown: shown", top);
		Assert.Contains("Player velocity: (0, 0)", top);
		Assert.Equal(new[] { "I’m now in the 2nd floor" }, Lines(top));
		Hide(host, 1);
		List<string> down = host.Run("tap buttonAction");
		Assert.Contains("Floor2 collider: trigger", down);
		// (-2, -2) is a quarter of the climb's 8 on each axis.
		Assert.Contains("Player velocity: (-2, -2)", down);
		Assert.Contains("Player velocity: (0, 0)", Run(host, "exit StairStoper", "enter StairSteper"));
	}

	[Fact]
	public void PropsGetTheirTrigger() {
		Host host = House();
		foreach ((string name, string trigger) in new[] { ("tv", "tvnyala"), ("lemaridibuka", "bukalaci"), ("lemaridibuka2", "bukalaci"), ("Saklar", "ganti"), ("LemariDapur", "bukalemari") }) {
			// Each prop is entered and tapped in turn; its first trigger is the expected one.
			Assert.Contains(name + " trigger 1: " + trigger, Run(host, "enter " + name, "tap buttonAction"));
		}
	}

	[Fact]
	public void PickedItemsGoToTheFirstFreeSlotAndAreGone() {
		Host host = House();
		// The first pickup shows Kanan, fills slot 1 and destroys the key object.
		List<string> pick = Run(host, "enter Kunci1", "tap buttonAction");
		Assert.Contains("buttonSlot1 sprite: Kunci1", pick);
		Assert.Contains("playerSprite trigger 1: pick", pick);
		Assert.Contains("Kunci1: destroyed", pick);
		Assert.Contains("Kanan: shown", pick);
		Assert.Equal(new[] { "I found the silver key" }, Lines(pick));
		Assert.Empty(Lines(Hide(host, 3)));
		// With the key gone, the same tap now jumps, though no exit was sent.
		Assert.Contains("Player force 1: (0, 300)", host.Run("tap buttonAction"));
		List<string> fridge = Run(host, "enter Kulkas", "tap buttonAction");
		Assert.Contains("buttonSlot2 sprite: Ikan", fridge);
		Assert.Contains("Kulkas trigger 1: bukakulkas", fridge);
		Assert.Contains("Ikan: destroyed", fridge);
		Assert.Equal(new[] { "Do you have a pet?", "yeah, it seems" }, Lines(Hide(host, 3)));
		// Slots fill in order: Ikan went to slot 2, so Kunci2 and Gunting take 3 and 4.
		Assert.Contains("buttonSlot3 sprite: Kunci2", Run(host, "enter LemariKunci", "tap buttonAction"));
		Assert.Contains("buttonSlot4 sprite: Gunting", Run(host, "enter Gunting", "tap buttonAction"));
	}

	[Fact]
	public void LockedDoorsHintAndOpenOnlyWithTheSlotThatHoldsTheirKey() {
		Host host = House();
		Assert.Equal(new[] { "The living room door is " }, Lines(Run(host, "enter Pintu1", "tap buttonAction")));
		Hide(host, 2);
		Run(host, "enter Kunci1", "tap buttonAction", "enter Kulkas", "tap buttonAction", "enter Pintu1");
		// Slot 2 holds Ikan, which does not open Pintu1, so nothing changes.
		Assert.Empty(host.Run("tap buttonSlot2"));
		List<string> open = host.Run("tap buttonSlot1");
		Assert.Contains("buttonSlot1 sprite: none", open);
		Assert.Contains("Pintu1 collider: off, solid", open);
		Assert.Contains("Pintu1 animation: on", open);
		Assert.Contains("Kanan: hidden", open);
		// The emptied slot 1 is the first free one again and takes Kunci3.
		Assert.Contains("buttonSlot1 sprite: Kunci3", Run(host, "enter Kunci3", "tap buttonAction"));
		List<string> bathroom = Run(host, "enter Pintu3", "tap buttonSlot1");
		Assert.Contains("bathroom: shown", bathroom);
		Assert.Contains("Player position: (14.6, 105.12)", bathroom);
		Assert.Contains("bathroom: hidden", Run(host, "enter PintuKamarMandi", "tap buttonAction"));
		Assert.Contains("bathroom: shown", Run(host, "enter Pintu3", "tap buttonAction"));
	}

	[Fact]
	public void PushedBoxOpensTheSecretRoom() {
		Host host = House();
		Assert.Equal(new[] { "playerSprite ispushing: True", "Kardus collider: solid", "Kardus kinematic: False", "playerSprite ispushing: False", "Kardus collider: trigger", "Kardus kinematic: True" },
			Run(host, "enter PushArea", "hold buttonAction 2"));
		// With the box moved to x 6.4 the secret door stays shut; at x 7 it opens.
		Run(host, "move Kardus 6.4 0", "hold buttonAction 2", "exit PushArea", "enter PintuSecret");
		Assert.DoesNotContain("secretroom: shown", Run(host, "tap buttonAction", "hit Floor1"));
		Run(host, "exit PintuSecret", "enter PushArea", "move Kardus 7 0", "hold buttonAction 2", "exit PushArea", "enter PintuSecret");
		Assert.Contains("secretroom: shown", host.Run("tap buttonAction"));
		// Under the secret room's sofa top, the sofa stays a trigger to pass through.
		Assert.Equal(new[] { "Sofa collider: trigger" }, Run(host, "hit Sofa", "enter Sofa"));
		Assert.Contains("secretroom: hidden", Run(host, "enter PintuSecret2", "tap buttonAction"));
	}

	[Fact]
	public void LockerDigitsWrapAndOnlyTheWholeCodeOpensIt() {
		Host host = House();
		List<string> first = Run(host, "enter Locker", "tap buttonAction");
		first.AddRange(Hide(host, 3));
		Assert.Equal(new[] { "I found the locker", "but I forgot the password,", "sorry," }, Lines(first));
		Assert.Contains("lockerPanel: shown", first);
		// The digits show 0 one frame after the panel opens.
		Assert.Contains("text1 text: 0", host.Run("wait 1"));
		List<string> wrap = Run(host, Enumerable.Repeat("click text1", 10).ToArray());
		// Each click reports one line: nine clicks reach 9 and the tenth wraps to 0.
		Assert.Equal("text1 text: 9", wrap[8]);
		Assert.Equal("text1 text: 0", wrap[9]);
		Assert.Contains("lockerPanel: hidden", host.Run("click closebutton"));
		Assert.Contains("lockerPanel: shown", host.Run("tap buttonAction"));
		// These clicks press text1 once, text2 twice and text3 and text4 three times each; the
		// next text4 click makes the 1, 2, 3, 4 that BuildHouse sets.
		List<string> code = Run(host, "click text1", "click text2", "click text2", "click text3", "click text3", "click text3", "click text4", "click text4", "click text4");
		Assert.DoesNotContain("Locker trigger 1: buka", code);
		List<string> open = host.Run("click text4");
		Assert.Contains("Locker trigger 1: buka", open);
		Assert.Contains("lockerPanel trigger 1: destroy", open);
		Assert.Contains("lockerPanel: hidden", host.Run("event lockerPanel destroyself"));
	}

	[Fact]
	public void ExitNamesTheFirstMissingPresentThenEndsTheGame() {
		Host host = House();
		Run(host, "enter KunciEmas", "tap buttonAction");
		Hide(host, 3);
		// The gold key is the first pickup, so it sits in slot 1 for each try at the exit.
		Assert.Equal("jeff, don’t forget", Lines(Run(host, "enter PintuKeluar", "tap buttonSlot1")).Single());
		Hide(host, 3);
		// Each present found turns its mission marker white, and the exit then says a different
		// line.
		Assert.Contains("misijaket color: (1, 1, 1)", Run(host, "enter LemariJaket", "tap buttonAction"));
		Assert.Equal("jeff,", Lines(Run(host, "enter PintuKeluar", "tap buttonSlot1")).Single());
		Hide(host, 3);
		Assert.Contains("misibebek color: (1, 1, 1)", Run(host, "enter Curtain", "tap buttonAction"));
		Hide(host, 2);
		Assert.Equal("jeff, I would love", Lines(Run(host, "enter PintuKeluar", "tap buttonSlot1")).Single());
		Hide(host, 3);
		Assert.Contains("misimawar color: (1, 1, 1)", Run(host, "enter Gunting", "tap buttonAction", "enter Mawar", "tap buttonSlot2"));
		Hide(host, 3);
		List<string> ending = Run(host, "enter PintuKeluar", "tap buttonSlot1");
		Assert.Contains("buttonAction: hidden", ending);
		// The ending hides the action button and plays twelve lines over twelve Hide rounds.
		ending.AddRange(Hide(host, 12));
		Assert.Equal(Enumerable.Range(93, 12).Count(), Lines(ending).Count);
		Assert.Equal("hi, what's wrong?", Lines(ending)[0]);
		Assert.Equal("you are my super hero :*", Lines(ending)[11]);
		// 250 frames after the last line the game loads the menu.
		Assert.DoesNotContain("level 1 loaded", host.Run("wait 249"));
		Assert.Contains("level 1 loaded", host.Run("wait 1"));
	}

	[Fact]
	public void PauseTogglesResumesAndGoesBack() {
		Host host = House();
		// Escape and the pause button both toggle the panel; resume hides it and backtomenu loads
		// level 0.
		Assert.Contains("pauseScreen: shown", host.Run("key Escape"));
		Assert.Contains("pauseScreen: hidden", host.Run("key Escape"));
		Assert.Contains("pauseScreen: shown", host.Run("tap buttonPause"));
		Assert.Contains("pauseScreen: hidden", host.Run("click resume"));
		Run(host, "tap buttonPause");
		Assert.Contains("level 0 loaded", host.Run("click backtomenu"));
	}
}
