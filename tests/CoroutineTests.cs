/*
 * Tests two coroutine runners. One is the custom coroutine started on a MonoBehaviour. The other
 * is TickCoroutine, which is stepped by hand. Each test logs step markers into _log, moves things
 * on with EngineHost.Frame, Complete, Fire or Tick, and then checks the exact order the markers
 * arrived in. A custom yield resumes its coroutine as soon as it is completed or fired, with no
 * frame needed, while a null yield waits for the next frame. Failures are checked through the logs
 * list inherited from EngineTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TordeRel;
using TordeRel.Coroutines.CustomCoroutines;
using TordeRel.Coroutines.TickCoroutines;
using UnityEngine;
using Xunit;

public class CoroutineTests : EngineTest
{
	/// <summary>
	/// Ordered step markers; a test compares the whole list or single entries against the expected
	/// sequence.
	/// </summary>
	private readonly List<string> _log = new List<string>();
	private readonly MonoBehaviour _behaviour;
	/// <summary>
	/// Passed by ref to TickWaitForEvent, and later invoked directly by the test, so the wait must
	/// have put a handler into it by then.
	/// </summary>
	private Action _tickEvent;

	public CoroutineTests()
	{
		// Any live component can host custom coroutines; PlatformSpecifics serves only as that
		// host.
		_behaviour = new GameObject("runner").AddComponent<PlatformSpecifics>();
	}

	/// <summary>
	/// Outer yields null to wait one frame, then yields the nested Inner enumerator, which runs to
	/// its end before Outer continues.
	/// </summary>
	private IEnumerator Outer()
	{
		_log.Add("A");
		yield return null;
		yield return Inner();
		_log.Add("D");
	}

	private IEnumerator Inner()
	{
		_log.Add("B");
		yield return null;
		_log.Add("C");
	}

	[Fact]
	public void NestedEnumeratorsRunInOrderAcrossFrames()
	{
		// Starting runs the body up to its first yield at once, so "A" is logged before any frame.
		CoroutineHandle handle = _behaviour.StartCustomCoroutine(Outer());
		Assert.Equal(new[] { "A" }, _log);
		EngineHost.Frame();
		Assert.Equal(new[] { "A", "B" }, _log);
		EngineHost.Frame();
		// When Inner finishes, Outer resumes in the same frame, so "C" and "D" arrive together.
		Assert.Equal(new[] { "A", "B", "C", "D" }, _log);
		Assert.True(handle.HasCompleted);
	}

	/// <summary>
	/// Waits on each yield in turn and logs after each one resumes, so _log.Count equals the number
	/// of yields passed.
	/// </summary>
	private IEnumerator WaitOn(params ICustomYield[] yields)
	{
		foreach (ICustomYield y in yields)
		{
			yield return y;
			_log.Add("after " + y.GetType().Name);
		}
	}

	[Fact]
	public void CustomYieldsHoldTheCoroutineUntilTheyComplete()
	{
		var instruction = new CustomYieldInstruction();
		var yieldEvent = new CustomYieldEvent();
		CustomYieldInstruction all1 = new CustomYieldInstruction(), all2 = new CustomYieldInstruction();
		CustomYieldInstruction any1 = new CustomYieldInstruction(), any2 = new CustomYieldInstruction();
		var any = new WaitAnyYieldInstruction(any1, any2);
		CoroutineHandle handle = _behaviour.StartCustomCoroutine(WaitOn(instruction, yieldEvent, new WaitAllYieldInstruction(all1, all2), any));

		// Completing resumes the coroutine right away, without waiting for a frame.
		instruction.Complete();
		Assert.Equal(new[] { "after CustomYieldInstruction" }, _log);
		yieldEvent.Fire();
		all1.Complete();
		// Two entries come from the instruction and the event; the wait-all still holds because
		// all2 is pending.
		Assert.Equal(2, _log.Count);
		all2.Complete();
		Assert.Equal("after WaitAllYieldInstruction", _log[2]);
		any2.Complete();
		// First records which member released the wait-any.
		Assert.Same(any2, any.First);
		Assert.Equal(4, _log.Count);
		Assert.True(handle.HasCompleted);
	}

	[Fact]
	public void AStoppedCoroutineGoesNoFurther()
	{
		var instruction = new CustomYieldInstruction();
		// Stopped before the instruction completes, so the later Complete must not run the logging
		// step.
		_behaviour.StartCustomCoroutine(WaitOn(instruction)).Stop();
		instruction.Complete();

		Assert.Empty(_log);
	}

	[Fact]
	public void APendingCustomYieldAfterAUnityYieldStillResumes()
	{
		var pending = new CustomYieldInstruction();
		// A plain object array cast to IEnumerable also works as a body: the null waits for a
		// frame, then the pending instruction holds the coroutine.
		CoroutineHandle handle = _behaviour.StartCustomCoroutine((IEnumerable)new object[] { null, pending });
		EngineHost.Frame();
		Assert.False(handle.HasCompleted);

		pending.Complete();
		Assert.True(handle.HasCompleted);
	}

	[Fact]
	public void StoppingDuringAUnityYieldSkipsTheNextStep()
	{
		// "A" has run and Outer is waiting on its null yield; stopping before the frame means "B"
		// never runs.
		_behaviour.StartCustomCoroutine(Outer()).Stop();
		EngineHost.Frame();

		Assert.Equal(new[] { "A" }, _log);
	}

	private IEnumerator Throws(object first)
	{
		yield return first;
		throw new InvalidOperationException("step failed");
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CoroutineCodeThatThrowsStopsItsHandle(bool afterUnityYield)
	{
		var instruction = new CustomYieldInstruction();
		// With true the null yield is released by the frame; with false the instruction is
		// released by Complete. Either way the throw must end the handle and be logged as an
		// error.
		CoroutineHandle handle = _behaviour.StartCustomCoroutine(Throws(afterUnityYield ? null : instruction));
		instruction.Complete();
		EngineHost.Frame();

		Assert.True(handle.HasCompleted);
		Assert.Contains(logs, l => l.StartsWith("Error: ") && l.Contains("step failed"));
	}

	private IEnumerator CountPresses(CustomYieldEvent press)
	{
		while (true)
		{
			// Waits on the same event again on every loop, so each fire advances the loop by
			// exactly one step.
			yield return press;
			_log.Add("press");
		}
	}

	[Fact]
	public void EachFireOfAnEventStepsItsWaiterOnce()
	{
		var press = new CustomYieldEvent();
		_behaviour.StartCustomCoroutine(CountPresses(press));
		for (int i = 0; i < 3; i++) press.Fire();

		Assert.Equal(3, _log.Count);
	}

	[Fact]
	public void DisablingAnInitializationBehaviourStopsItsCoroutines()
	{
		// InitializationBehaviour needs an Initializer in the scene; InitializationTests shows
		// that enabling one without it throws.
		new GameObject("initializer").AddComponent<Initializer>();
		InitializationBehaviour behaviour = new GameObject("owner").AddComponent<InitializationBehaviour>();
		var instruction = new CustomYieldInstruction();
		// The instruction is never completed, so only disabling the behaviour can end this handle.
		CoroutineHandle handle = behaviour.StartCoroutine((IEnumerable)new[] { instruction });
		behaviour.enabled = false;

		Assert.True(handle.HasCompleted);
	}

	[Fact]
	public void BadStartsAndUnsupportedYieldsAreRefused()
	{
		Assert.Throws<ArgumentNullException>(() => CustomCoroutine.StartCustomCoroutine(null, Outer()));
		// The C# reference survives DestroyImmediate, but starting on a destroyed host is refused
		// with ArgumentException.
		UnityEngine.Object.DestroyImmediate(_behaviour);
		Assert.Throws<ArgumentException>(() => _behaviour.StartCustomCoroutine(Outer()));

		MonoBehaviour other = new GameObject("other").AddComponent<PlatformSpecifics>();
		// An unsupported yield value is reported as a logged error, not thrown to the caller.
		other.StartCustomCoroutine((IEnumerable)new object[] { 42 });
		Assert.Contains("Error: A CustomCoroutine returned unexpectedly \"42\". This is not supported!", logs);
	}

	private IEnumerator Ticked(TickBranchingEvent first, TickBranchingEvent second)
	{
		_log.Add("start");
		yield return new TickWaitForFrames(3);
		_log.Add("frames");
		yield return new TickWaitForSeconds(1f);
		_log.Add("seconds");
		yield return new TickWaitForEvent(ref _tickEvent);
		_log.Add("event");
		TickWaitForEventsResult result;
		// The out result is filled in when one of the events fires; eventIndex is that event's
		// position in the argument list.
		yield return new TickWaitForBranchingEvents(out result, first, second);
		_log.Add("branch " + result.eventIndex);
	}

	[Fact]
	public void TickCoroutinesWaitForFramesSecondsAndEvents()
	{
		Action firstEvent = null, secondEvent = null;
		var coroutine = new TickCoroutine(Ticked(new TickBranchingEvent(ref firstEvent), new TickBranchingEvent(ref secondEvent)));
		// The first tick runs to the first yield, which logs "start" and begins the three-frame
		// wait.
		coroutine.Tick(0f);
		Assert.Equal(new[] { "start" }, _log);
		coroutine.Tick(0f);
		coroutine.Tick(0f);
		Assert.Single(_log);
		// Released on the third tick after the one that yielded it.
		coroutine.Tick(0f);
		Assert.Equal("frames", _log[1]);
		coroutine.Tick(0.6f);
		// After 0.6 + 0.6 = 1.2 seconds the wait still holds; it is released on the following
		// tick.
		coroutine.Tick(0.6f);
		Assert.Equal(2, _log.Count);
		coroutine.Tick(0f);
		Assert.Equal("seconds", _log[2]);
		coroutine.Tick(0f);
		// Fired between ticks; the step after the wait only runs on the next Tick.
		_tickEvent();
		coroutine.Tick(0f);
		Assert.Equal("event", _log[3]);
		// Both events fire before the tick. The second argument fires first, and the result names
		// index 1, the event that fired first.
		secondEvent();
		firstEvent();
		coroutine.Tick(0f);
		Assert.Equal("branch 1", _log[4]);
		Assert.True(coroutine.Finished);
		Assert.False(coroutine.Tick(0f));

		// Reset gives a finished coroutine a new body; Tick then returns true again and runs
		// Inner's first step.
		coroutine.Reset(Inner());
		Assert.True(coroutine.Tick(0f));
		Assert.Equal("B", _log[5]);
	}

	[Fact]
	public void MoreThanSixteenBranchingEventsIsAnError()
	{
		Action shared = null;
		// Seventeen events, one over the limit, all attached to the same Action field.
		var events = new TickBranchingEvent[17];
		for (int i = 0; i < events.Length; i++) events[i] = new TickBranchingEvent(ref shared);
		TickWaitForEventsResult result;

		// Exceeding the limit both logs an error and throws IndexOutOfRangeException from the
		// constructor.
		Assert.Throws<IndexOutOfRangeException>(() => new TickWaitForBranchingEvents(out result, events));
		Assert.Contains("Error: Only 16 events supported.", logs);
	}
}
