/*
 * Drives the shared EventMgr.Instance with handlers that record strings into calls. Each test
 * removes its own listeners before it ends, so none of them stay on the singleton, and the two
 * tests use different event names.
 */
using System.Collections.Generic;
using Xunit;

[Collection("Game")]
public class EventMgrTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with an empty list.
    /// </summary>
    private List<string> calls = new List<string>();

    private void OnFirst(string evt, object obj)
    {
        calls.Add("first " + evt + " " + obj);
    }

    private void OnSecond(string evt, object obj)
    {
        calls.Add("second " + evt + " " + obj);
    }

    private void OnOnce(string evt, object obj)
    {
        calls.Add("once");
        // Removing itself while the event is being dispatched must not stop OnSecond from running
        // in the same dispatch.
        EventMgr.Instance.RemoveListener(evt, OnOnce);
    }

    [Fact]
    public void DispatchReachesEveryListenerUntilItIsRemoved()
    {
        EventMgr.Instance.AddListener("TEST_ADD_REMOVE", OnFirst);
        EventMgr.Instance.AddListener("TEST_ADD_REMOVE", OnSecond);
        EventMgr.Instance.DispatchEvent("TEST_ADD_REMOVE", 5);
        EventMgr.Instance.RemoveListener("TEST_ADD_REMOVE", OnFirst);
        // With no argument the handler receives null, and concatenating null adds nothing, which
        // leaves the trailing space in "second TEST_ADD_REMOVE ".
        EventMgr.Instance.DispatchEvent("TEST_ADD_REMOVE");
        // Dispatching an event that has no listeners must not throw and records nothing.
        EventMgr.Instance.DispatchEvent("TEST_NOBODY_LISTENS", 1);
        EventMgr.Instance.RemoveListener("TEST_ADD_REMOVE", OnSecond);

        Assert.Equal(new List<string> { "first TEST_ADD_REMOVE 5", "second TEST_ADD_REMOVE 5", "second TEST_ADD_REMOVE " }, calls);
    }

    [Fact]
    public void AListenerThatRemovesItselfDoesNotBreakTheDispatch()
    {
        EventMgr.Instance.AddListener("TEST_SELF_REMOVE", OnOnce);
        EventMgr.Instance.AddListener("TEST_SELF_REMOVE", OnSecond);
        EventMgr.Instance.DispatchEvent("TEST_SELF_REMOVE", "a");
        EventMgr.Instance.DispatchEvent("TEST_SELF_REMOVE", "b");
        EventMgr.Instance.RemoveListener("TEST_SELF_REMOVE", OnSecond);

        // "once" appears only for the first dispatch, while OnSecond runs for both.
        Assert.Equal(new List<string> { "once", "second TEST_SELF_REMOVE a", "second TEST_SELF_REMOVE b" }, calls);
    }
}
