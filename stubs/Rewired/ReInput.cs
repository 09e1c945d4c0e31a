// Stand-in for the Rewired input package (Rewired): not the package, a plain replacement so the game's scripts run here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired {
    // Player 0's keyboard: the keys of each button action, and the negative and positive keys of each axis.
    public static class KeyMap {
        public static readonly Dictionary<string, KeyCode[]> Buttons = new Dictionary<string, KeyCode[]> {
            { "Jump", new[] { KeyCode.Space, KeyCode.UpArrow, KeyCode.W } },
            { "Down", new[] { KeyCode.DownArrow, KeyCode.S } },
            { "Boost", new[] { KeyCode.RightArrow, KeyCode.D, KeyCode.LeftShift } },
            { "Attack", new[] { KeyCode.A, KeyCode.LeftArrow } },
            { "FirePowerup", new[] { KeyCode.F } },
            { "UISubmit", new[] { KeyCode.Return, KeyCode.KeypadEnter } },
            { "UICancel", new[] { KeyCode.Backspace } },
            { "menu", new[] { KeyCode.M } },
            { "ChangeName", new[] { KeyCode.N } },
            { "ChangeColor", new[] { KeyCode.C } },
        };
        public static readonly Dictionary<string, (KeyCode[] Negative, KeyCode[] Positive)> Axes = new Dictionary<string, (KeyCode[], KeyCode[])> {
            { "UIHorizontal", (new[] { KeyCode.LeftArrow, KeyCode.A }, new[] { KeyCode.RightArrow, KeyCode.D }) },
            { "UIVertical", (new[] { KeyCode.DownArrow, KeyCode.S }, new[] { KeyCode.UpArrow, KeyCode.W }) },
        };
    }

    public class Controller {
        public readonly int id;
        internal Controller(int id) { this.id = id; }
    }

    public class Joystick : Controller {
        internal Joystick(int id) : base(id) { }
        /// <summary>
        /// This is always true, and SetVibration only logs, while Rewired reports whether the
        /// device has motors and drives them.
        /// </summary>
        public bool supportsVibration { get { return true; } }
        public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration) {
            Debug.Log("Rewired: joystick " + id + " vibrates " + leftMotorLevel + "/" + rightMotorLevel + " for " + leftMotorDuration + "/" + rightMotorDuration + " s");
        }
    }

    public class ControllerStatusChangedEventArgs : EventArgs { }

    public class Player {
        public readonly int id;
        public readonly ControllerHelper controllers;
        // action -> the frame in which the host's press shows.
        internal readonly Dictionary<string, int> hostPresses = new Dictionary<string, int>();

        internal Player(int id) {
            this.id = id;
            controllers = new ControllerHelper(id == 0);
        }

        public class ControllerHelper {
            internal readonly List<Joystick> joysticks = new List<Joystick>();
            internal readonly Controller keyboard;
            internal Controller lastActive;
            internal ControllerHelper(bool hasKeyboard) { if (hasKeyboard) keyboard = new Controller(0); }
            public int joystickCount { get { return joysticks.Count; } }
            public bool hasKeyboard { get { return keyboard != null; } }
            public Controller GetLastActiveController() { return lastActive ?? keyboard ?? joysticks.FirstOrDefault(); }
        }

        /// <summary>
        /// A joystick counts only through HostPressAction and never through its own buttons, unlike
        /// Rewired, which reads the device.
        /// </summary>
        public bool GetButtonDown(string action) {
            int frame;
            if (hostPresses.TryGetValue(action, out frame) && frame == Time.frameCount && controllers.joystickCount > 0) {
                controllers.lastActive = controllers.joysticks[0];
                return true;
            }
            return Keys(action, Input.GetKeyDown);
        }

        /// <summary>
        /// Only player 0's keys move an axis here, giving -1, 0 or 1, while Rewired also gives a
        /// joystick's analogue value.
        /// </summary>
        public float GetAxis(string axis) {
            (KeyCode[] Negative, KeyCode[] Positive) keys;
            if (controllers.keyboard == null || !KeyMap.Axes.TryGetValue(axis, out keys)) return 0;
            return (keys.Positive.Any(Input.GetKey) ? 1 : 0) - (keys.Negative.Any(Input.GetKey) ? 1 : 0);
        }

        bool Keys(string action, Func<KeyCode, bool> test) {
            KeyCode[] keys;
            // The bindings are fixed by KeyMap in this stub, instead of coming from Rewired's
            // configurable maps.
            if (controllers.keyboard == null || !KeyMap.Buttons.TryGetValue(action, out keys) || !keys.Any(test)) return false;
            controllers.lastActive = controllers.keyboard;
            return true;
        }
    }

    public class PlayerHelper {
        /// <summary>
        /// There are always four players here, while Rewired takes its players from its input
        /// configuration.
        /// </summary>
        readonly List<Player> players = Enumerable.Range(0, 4).Select(i => new Player(i)).ToList();
        public IList<Player> Players { get { return players.AsReadOnly(); } }
        public Player GetPlayer(int playerId) { return players[playerId]; }
    }

    public static class ReInput {
        public static PlayerHelper players { get; private set; } = new PlayerHelper();
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
        static int nextJoystickId;

        static ReInput() {
            EngineHost.Resetting += () => {
                players = new PlayerHelper();
                ControllerConnectedEvent = null;
                ControllerDisconnectedEvent = null;
                nextJoystickId = 0;
            };
        }

        public static void HostConnectJoystick(int playerId) {
            var joystick = new Joystick(nextJoystickId++);
            players.GetPlayer(playerId).controllers.joysticks.Add(joystick);
            Debug.Log("Rewired: joystick " + joystick.id + " connected to player " + playerId);
            if (ControllerConnectedEvent != null) ControllerConnectedEvent(new ControllerStatusChangedEventArgs());
        }

        // Unplugs the player's joysticks; does nothing when it has none.
        public static void HostDisconnectJoystick(int playerId) {
            var c = players.GetPlayer(playerId).controllers;
            foreach (var joystick in c.joysticks.ToList()) {
                c.joysticks.Remove(joystick);
                if (c.lastActive == joystick) c.lastActive = null;
                Debug.Log("Rewired: joystick " + joystick.id + " disconnected from player " + playerId);
                if (ControllerDisconnectedEvent != null) ControllerDisconnectedEvent(new ControllerStatusChangedEventArgs());
            }
        }

        // Presses the action on the player's joystick: GetButtonDown is true during the next frame only.
        public static void HostPressAction(int playerId, string action) {
            var player = players.GetPlayer(playerId);
            if (player.controllers.joystickCount == 0) Debug.LogWarning("Rewired: player " + playerId + " has no joystick, " + action + " not pressed");
            else player.hostPresses[action] = Time.frameCount + 1;
        }
    }
}
