using System;
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Movement along waypoint paths (MsplineMove under the workshop's car and people controllers), and the touch screen read by MouseController.
    [Collection("Game")]
    public class MoveTests : IDisposable
    {
        /// <summary>
        /// This is not a GameTest: there is no save folder or host, only the engine loop, which is
        /// reset before and after each test.
        /// </summary>
        public MoveTests()
        {
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        // A car as the workshop makes it: GamePool copies the car prefab from the game-prefab bundle and CarNPCCtrl goes on it.
        private static CarNPCCtrl MakeCar()
        {
            ResMgr res = UnitySingleton<ResMgr>.Instance;
            // The bundle loads as a coroutine; the two steps let it run before the pool takes the
            // car from it.
            res.StartCoroutine(res.IE_LoadAssetBundleAsync("gameprefabs.assetbundle"));
            EngineLoop.Step();
            EngineLoop.Step();
            GamePool pool = new GameObject("GamePool").AddComponent<GamePool>();
            return pool.GetCar("Car_01").AddComponent<CarNPCCtrl>();
        }

        // A path object: its children are the waypoints, in order.
        private static GameObject MakePath(string name, params Vector3[] points)
        {
            GameObject path = new GameObject(name);
            // Waypoints are made in order, so a child's index is its place on the walk.
            for (int i = 0; i < points.Length; i++)
            {
                GameObject point = new GameObject(name + "_" + i);
                point.transform.SetParent(path.transform);
                point.transform.position = points[i];
            }
            return path;
        }

        private static void AssertAt(Vector3 expected, Vector3 actual)
        {
            // Positions are floats, so they are compared within a thousandth.
            Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + " but was " + actual);
        }

        [Fact]
        public void CarSentAlongTwoWaypointsEndsAtTheLastAndArrivesOnce()
        {
            CarNPCCtrl car = MakeCar();
            GameObject path = MakePath("car_path", new Vector3(0, 0, 0), new Vector3(0, 0, 10));
            // The car starts on the first waypoint, so the whole way is 10 units.
            car.transform.position = path.transform.GetChild(0).position;
            int arrived = 0;
            car.ChangeSpeed(5);
            car.StartMove(new List<GameObject> { path }, () => arrived++);

            // At speed 5 for one second the car is about halfway, with z near 5.
            EngineLoop.Run(1f);
            Assert.Equal(0, arrived);
            Assert.InRange(car.transform.position.z, 4.5f, 5.5f);

            // Three seconds in all cover the 10 units; the car stops on the last waypoint rather
            // than passing it.
            EngineLoop.Run(2f);
            Assert.Equal(1, arrived);
            AssertAt(new Vector3(0, 0, 10), car.transform.position);

            // While the car stands at the end, the callback is not called again.
            EngineLoop.Run(2f);
            Assert.Equal(1, arrived);
            AssertAt(new Vector3(0, 0, 10), car.transform.position);
        }

        // CarCtrl and the customers walk lists of path objects, one after the other, and back again reversed.
        [Fact]
        public void PathObjectsAreWalkedInOrderAndReversedWhenAsked()
        {
            CarNPCCtrl car = MakeCar();
            GameObject first = MakePath("first", new Vector3(0, 0, 0), new Vector3(4, 0, 0));
            GameObject second = MakePath("second", new Vector3(4, 0, 4), new Vector3(8, 0, 4));
            // The car starts on the last point of the second path; the third argument walks both
            // paths backwards.
            car.transform.position = new Vector3(8, 0, 4);
            int arrived = 0;
            car.ChangeSpeed(20);
            car.StartMove(new List<GameObject> { first, second }, () => arrived++, true);

            // The way back to the origin is 4 + 4 + 4 = 12 units; at speed 20 that takes 0.6
            // seconds, well inside 2.
            EngineLoop.Run(2f);
            Assert.Equal(1, arrived);
            AssertAt(new Vector3(0, 0, 0), car.transform.position);
        }

        // A blank placeholder path has no waypoints: the move ends on the next frame, so the job goes on.
        [Fact]
        public void AnEmptyPathEndsAtOnce()
        {
            CarNPCCtrl car = MakeCar();
            car.transform.position = new Vector3(1, 0, 1);
            int arrived = 0;
            car.StartMove(new List<GameObject> { new GameObject("no_waypoints") }, () => arrived++);
            // The callback is not called inside StartMove itself, only on the next frame.
            Assert.Equal(0, arrived);

            EngineLoop.Step();
            Assert.Equal(1, arrived);
            AssertAt(new Vector3(1, 0, 1), car.transform.position);

            EngineLoop.Run(1f);
            Assert.Equal(1, arrived);
        }

        // The workshop's cars wait (Pause) while something is ahead and drive on when Resume is called.
        [Fact]
        public void APausedMoveWaitsUntilResumed()
        {
            CarNPCCtrl car = MakeCar();
            MsplineMove move = car.GetComponent<MsplineMove>();
            GameObject path = MakePath("car_path", new Vector3(0, 0, 0), new Vector3(0, 0, 10));
            car.transform.position = Vector3.zero;
            int arrived = 0;
            car.ChangeSpeed(5);
            car.StartMove(new List<GameObject> { path }, () => arrived++);
            EngineLoop.Run(1f);
            // The position is taken after the pause, when the car has gone about 5 units.
            move.Pause(0f);
            Vector3 stopped = car.transform.position;

            EngineLoop.Run(5f);
            Assert.Equal(0, arrived);
            AssertAt(stopped, car.transform.position);

            move.Resume();
            // About 5 units are left; at speed 5 they take one second, and two are given.
            EngineLoop.Run(2f);
            Assert.Equal(1, arrived);
            AssertAt(new Vector3(0, 0, 10), car.transform.position);
        }

        // WorkSpaceMgr's clicks on the scene: a tap is a press and a release at the same point; with no finger down nothing is called.
        [Fact]
        public void ATapIsABeginAndAnEndAtTheSamePoint()
        {
            MouseController mouse = new GameObject("WorkSpace").AddComponent<MouseController>();
            List<string> calls = new List<string>();
            mouse.Init(() => calls.Add("begin " + mouse.GetMousePos()), dir => calls.Add("move"), dis => calls.Add("scale"), () => calls.Add("update"), () => calls.Add("end " + mouse.GetMousePos()));

            EngineLoop.Run(1f);
            // With no finger down, not even the update callback runs.
            Assert.Empty(calls);

            Input.Tap(new GameObject("Rest"));
            EngineLoop.Run(1f);
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // The tap lands at the screen's centre and reports nothing between its begin and its
            // end.
            Assert.Equal(new List<string> { "begin " + centre, "end " + centre }, calls);
        }

        // CameraCtrl's drag and zoom: a tap is no drag, so the camera is neither moved nor zoomed; while canMove is off nothing is read.
        [Fact]
        public void ATapDoesNotDragTheCamera()
        {
            MainCameraController cameraCtrl = new GameObject("CameraCtrl").AddComponent<MainCameraController>();
            List<string> calls = new List<string>();
            cameraCtrl.Init(() => calls.Add("begin"), () => calls.Add("end"), dir => calls.Add("drag"), speed => calls.Add("move"), dis => calls.Add("scale"));

            EngineLoop.Run(1f);
            Assert.Empty(calls);

            Input.Tap(new GameObject("Market"));
            EngineLoop.Run(1f);
            Assert.Equal(new List<string> { "begin", "end" }, calls);
            Assert.Equal(Vector3.zero, cameraCtrl.Speed);

            cameraCtrl.canMove = false;
            Input.Tap(new GameObject("Rest"));
            EngineLoop.Run(1f);
            // No new calls come while canMove is off.
            Assert.Equal(2, calls.Count);
        }
    }
}
