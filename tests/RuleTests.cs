/*
 * Each test builds a fresh host with House, feeds it scripted input, and checks the output it
 * emits, so no state carries from one test to the next. The tests cover the order of feeding the
 * cat, a door that opens only once, a box pushed left, and hints on the upper floors.
 */
using System.Collections.Generic;
using Xunit;
using static JobTests;

// The rules and branches that the jobs rest on, beyond each job's own test.
public class RuleTests {
	[Fact]
	public void HungryCatTalksUntilFedAndOnlyThenGivesTheWardrobeKey() {
		Host host = House();
		Assert.Equal(new[] { "This cat is very cute." }, Lines(host.Run("enter Cat")));
		Hide(host, 3);
		// Before the cat is fed, trying the wardrobe key gives the upward push of (0, 300), not
		// the key.
		Assert.Contains("Player force 1: (0, 300)", Run(host, "exit Cat", "enter KunciLemari", "tap buttonAction", "hit Floor1"));
		Run(host, "enter Kulkas", "tap buttonAction");
		Hide(host, 3);
		Assert.Contains("Cat trigger 1: walk", Run(host, "enter Cat", "tap buttonSlot1"));
		Hide(host, 3);
		// Once fed, the cat gives no spoken lines when entered again.
		Assert.Empty(Lines(Run(host, "exit Cat", "enter Cat", "wait 1")));
		List<string> key = Run(host, "exit Cat", "enter KunciLemari", "tap buttonAction");
		Assert.Contains("buttonSlot1 sprite: KunciLemari", key);
		Assert.Equal(new[] { "yey" }, Lines(key));
		Assert.Contains("LemariJaket trigger 1: buka", Run(host, "enter LemariJaket", "tap buttonSlot1"));
	}

	[Fact]
	public void WorkroomDoorOpensOnce() {
		Host host = House();
		List<string> open = Run(host, "enter PintuKerja", "tap buttonAction");
		Assert.Contains("PintuKerja animation: on", open);
		Assert.Contains("PintuKerja collider: off, solid", open);
		Assert.Equal(new[] { "I’m now in the garden." }, Lines(open));
		// A second try at the opened door gives the push instead.
		Assert.Contains("Player force 1: (0, 300)", Run(host, "exit PintuKerja", "enter PintuKerja", "tap buttonAction"));
	}

	[Fact]
	public void BoxPushedLeftPastTheEdgeAlsoCountsAsMoved() {
		Host host = House();
		// The box is moved -1.5 on x, past the edge, before it is pushed.
		Run(host, "enter PushArea", "move Kardus -1.5 0", "hold buttonAction 2", "exit PushArea", "enter PintuSecret");
		Assert.Contains("secretroom: shown", host.Run("tap buttonAction"));
	}

	[Fact]
	public void UpperFloorsHintOnlyWhileTheirPresentOrKeyIsMissing() {
		Host host = House();
		Run(host, "enter LemariJaket", "tap buttonAction", "hit Floor1");
		// After the wardrobe is opened, Floor3 gives no hint, while Floor4 still does.
		Assert.Empty(Lines(Run(host, "enter StairSteper", "tap buttonAction", "exit StairSteper", "enter Floor3", "enter StairStoper", "exit StairStoper")));
		Assert.Equal(new[] { "I’ve been on the" },
			Lines(Run(host, "enter StairSteper", "tap buttonAction", "exit StairSteper", "enter Floor4", "enter StairStoper", "exit StairStoper")));
	}
}
