/*
 * Tests the low-level helpers the screens rest on, and each test builds its own objects. They
 * cover event rows parsed from tab-separated text, the search over an event array, the shared talk
 * table, big-endian stream writing and reading, field splitting and placeholder filling, key pulse
 * and repeat while a key is held, and tap hit-testing over touch regions recorded during one
 * frame.
 */
using System;
using data;
using java.io;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using Xunit;

namespace tests
{
	[Collection("game")]
	public class FrameworkTests
	{
		[Fact]
		public void EventRowLoadsItsScripts()
		{
			// The row is tab-separated: the id, an unasserted field, the terms, then the execs. In
			// the terms, & separates clauses and commas separate numbers, so the terms become
			// {2,5} and {4,1,2}.
			EventData e = new EventData("7\t1\t2,5&4,1,2\t19,3,2");
			Assert.Equal(7, e.id_);
			Assert.Equal(new[] { new[] { 2, 5 }, new[] { 4, 1, 2 } }, e.termsScript_);
			Assert.True(EventData.CheckScript(e.execsScript_, 19));
			// Only a clause's first number is its command.
			Assert.False(EventData.CheckScript(e.execsScript_, 3));
			// Empty script fields give an empty array, not one empty clause.
			Assert.Empty(new EventData("8\t0\t\t").termsScript_);
			// An empty number between two commas throws FormatException; it is neither skipped nor
			// read as zero.
			Assert.Throws<FormatException>(() => EventData.ReadScript("1,,2"));
		}

		[Fact]
		public void EventSearchAnswersThePositionNotTheId()
		{
			EventData[] events = { new EventData("30\t0\t\t"), new EventData("10\t0\t\t") };
			// Id 10 sits at index 1, so the search answers 1, and an id that is absent answers -1.
			Assert.Equal(1, EventData.Search(events, 10));
			Assert.Equal(-1, EventData.Search(events, 2));
			// The talk table is static and shared with the other tests of the collection, so it is
			// kept and put back after being overwritten.
			string[] shipped = EventData.stringTable_;
			EventData.LoadStringTable("a\n\nc");
			// An empty line stays as an empty entry, so later indexes keep their places.
			Assert.Equal(new[] { "a", "", "c" }, EventData.stringTable_);
			EventData.stringTable_ = shipped;
		}

		[Fact]
		public void StreamsAreBigEndianAndRoundTrip()
		{
			OutputStream os = new OutputStream();
			StreamUtil.WriteInt(os, 0x01020304);
			StreamUtil.WriteShort(os, -2);
			StreamUtil.WriteFloat(os, 1.5f);
			StreamUtil.WriteBoolean(os, true);
			byte[] b = os.ToByteArray();
			// 0x01020304 goes out with its most significant byte first, and -2 as a short is FF
			// FE. The float and boolean bytes are checked only through the round trip.
			Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFE }, b[..6]);
			InputStream input = new InputStream(b);
			Assert.Equal(0x01020304, StreamUtil.ReadInt(input));
			Assert.Equal(-2, StreamUtil.ReadShort(input));
			Assert.Equal(1.5f, StreamUtil.ReadFloat(input));
			Assert.True(StreamUtil.ReadBoolean(input));
			// Every byte has been read by now, so one more read throws EndOfStreamException.
			Assert.Throws<System.IO.EndOfStreamException>(() => StreamUtil.ReadInt(input));
		}

		[Fact]
		public void SplitKeepsEmptyFields()
		{
			// Adjacent separators give empty strings, so the columns keep their positions.
			Assert.Equal(new[] { "1", "", "", "4" }, StringUtil.Split("1\t\t\t4", "\t"));
			// Each <n> takes the n-th tab-separated field of the second argument.
			Assert.Equal("a 1 b 2", StringUtil.Replace("a <0> b <1>", "1\t2"));
		}

		[Fact]
		public void HeldKeyPulsesOnceButRepeats()
		{
			Canvas c = new Canvas();
			int pulses = 0, repeats = 0;
			// The key is held down for twenty frames in a row.
			for (int i = 0; i < 20; i++)
			{
				c.UpdateKeys(Canvas.KEY_LEFT);
				pulses += c.CheckKeyPulse(Canvas.KEY_LEFT) ? 1 : 0;
				repeats += c.CheckKeyRepeat(Canvas.KEY_LEFT) ? 1 : 0;
				Assert.True(c.CheckKeyState(Canvas.KEY_LEFT));
			}
			// A pulse fires only on the frame the key goes down, while a repeat fires more than
			// once as it stays held.
			Assert.Equal(1, pulses);
			Assert.True(repeats > 1);
			// Passing 0 releases the key, and both the held state and the repeat end.
			c.UpdateKeys(0);
			Assert.False(c.CheckKeyState(Canvas.KEY_LEFT) || c.CheckKeyRepeat(Canvas.KEY_LEFT));
		}

		[Fact]
		public void TapYieldsTheTopmostRegionInsideTheClip()
		{
			GameView view = new GameView();
			Graphics g = new Graphics();
			view.BeginFrame();
			// Regions are recorded in draw order, and the second overlaps the first.
			GameView.AddTouch(g, 32, 0, 0, 100, 100, 0x20001);
			GameView.AddTouch(g, 32, 50, 50, 20, 20, 0x20002);
			// The third region lies wholly outside this 40x40 clip, so a tap at (10,65) falls
			// through to the first region.
			g.ClipRect(0, 0, 40, 40, true);
			GameView.AddTouch(g, 32, 0, 60, 100, 20, 0x20003);
			view.EndFrame();
			// (55,55) lies in both the first and the second region, and the one added later wins.
			Assert.Equal(0x20002, view.Tap(55, 55));
			Assert.Equal(0x20001, view.Tap(10, 65));
			Assert.Equal(-1, view.Tap(200, 200));
			// PopTap gives the region of the first of the three taps, not the later hit at
			// (10,65).
			Assert.Equal(0x20002, view.PopTap().id_);
		}
	}
}
