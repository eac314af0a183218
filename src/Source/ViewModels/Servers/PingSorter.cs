/*
 * Orders server rows in tiers: reachable servers before unreachable ones, then official servers
 * before others, then by the selected Mode. IsReversed flips only that last tier, and remaining
 * ties are broken by name. Both arguments are cast to ServerRowViewModel, so any other type fails
 * the cast.
 */
using System;
using System.Collections;

namespace Launcher.ViewModels.Servers {
    public class PingSorter : IComparer {
        public PingSorterMode Mode { get; set; }

        public bool IsReversed { get; set; }

        public PingSorter() {
            Mode = PingSorterMode.None;
        }

        public int Compare(object x, object y) {
            var first = (ServerRowViewModel)x;
            var second = (ServerRowViewModel)y;

            // Server unavailable?
            var firstIsUnableToConnect = first.ServerState is IUnableToConnectState ? 1 : -1;
            var secondIsUnableToConnect = second.ServerState is IUnableToConnectState ? 1 : -1;
            // Unreachable maps to 1 and reachable to -1; when only the first is unreachable,
            // 1.CompareTo(-1) gives 1 and it sorts after. This tier ignores IsReversed.
            if (firstIsUnableToConnect != secondIsUnableToConnect) {
                return firstIsUnableToConnect.CompareTo(secondIsUnableToConnect);
            }

            // Official servers first, regardless of the Mode
            if (first.IsOfficial != second.IsOfficial)
            {
                // Negated so true sorts before false.
                return -first.IsOfficial.CompareTo(second.IsOfficial);
            }

            int result;

            switch (Mode) {
                case PingSorterMode.None:
                    // Returns before the reversal and the name tiebreak, so with no mode set, all
                    // rows within a tier compare equal.
                    return 0;

                case PingSorterMode.ServerName:
                    result = String.Compare(first.Name, second.Name, StringComparison.InvariantCultureIgnoreCase);
                    break;

                case PingSorterMode.ServerState:
                    result = first.SessionState.CompareTo(second.SessionState);
                    break;

                case PingSorterMode.MissionName:
                    result = String.Compare(first.Mission, second.Mission, StringComparison.InvariantCultureIgnoreCase);
                    break;

                case PingSorterMode.RelativeFullness:
                    result = first.PlayersRatio.CompareTo(second.PlayersRatio);
                    break;

                case PingSorterMode.CurrentPlayers:
                    result = first.CurrentPlayers.CompareTo(second.CurrentPlayers);
                    break;

                case PingSorterMode.MaxPlayers:
                    result = first.MaxPlayers.CompareTo(second.MaxPlayers);
                    break;

                case PingSorterMode.MapName:
                    result = String.Compare(first.Map, second.Map, StringComparison.InvariantCultureIgnoreCase);
                    break;

                case PingSorterMode.MapGameTime:
                    // Expects the hour in characters 0-1 and the minutes in 3-4, as in "14:05"; a
                    // shorter or non-numeric GameTime makes Substring or int.Parse throw.
                    int hourFirst = int.Parse(first.GameTime.Substring(0, 2));
                    int hourSecond = int.Parse(second.GameTime.Substring(0, 2));

                    result = hourFirst.CompareTo(hourSecond);
                    if (result == 0) {
                        int minFirst = int.Parse(first.GameTime.Substring(3, 2));
                        int minSecond = int.Parse(second.GameTime.Substring(3, 2));

                        result = minFirst.CompareTo(minSecond);
                    }
                    break;

                case PingSorterMode.Slots:
                    // Compares the same field as MaxPlayers.
                    result = first.MaxPlayers.CompareTo(second.MaxPlayers);
                    break;

                default:
                    // Any other mode falls back to ping.
                    result = first.Ping.CompareTo(second.Ping);
                    break;
            }

            if (IsReversed) {
                // Applied before the name tiebreak, so rows that are equal here stay in ascending
                // name order even when reversed.
                result *= -1;
            }

            // Secondary sorting by server name
            if (result == 0) {
                return String.Compare(first.Name, second.Name, StringComparison.InvariantCultureIgnoreCase);
            }

            return result;
        }
    }
}
