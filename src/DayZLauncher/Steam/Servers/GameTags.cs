/*
 * Parses a comma-separated server tag string into nullable fields. Parse drops empty and repeated
 * parts, then matches each part, ignoring case, against fixed flag words and the prefixes shard,
 * lqs, etm and entm. It reads the number after a prefix with ReadInt or ReadFloatClamp. Fields
 * that Parse doesn't set stay null, so null means the tag was absent or its number unreadable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher.Steam.Servers {
	public class GameTags {
		public bool? BattlEye { get; set; }
		public bool? EqualModRequired { get; set; }
		public int? Version { get; set; }
		public int? Build { get; set; }
		public string GameType { get; set; }
		public int? ServerState { get; set; }
		public bool? Dedicated { get; set; }
		public bool? Lock { get; set; }
		public bool? VerifySignatures { get; set; }
		public int? Language { get; set; }
		public int? Difficulty { get; set; }
		public char? Platform { get; set; }
		public int? GlobalHash { get; set; }
		public string Country { get; set; }
		public int? TimeRemaining { get; set; }
		public float? Param1 { get; set; }
		public float? Param2 { get; set; }
		public int? AllowedFilePatching { get; set; }

		public bool? disable3rdPerson { get; set; }
		public bool? external { get; set; }
		public bool? privateHive { get; set; }
		public bool? mod { get; set; }
		public string shardID { get; set; }
		public int?	loginQueueSize { get; set; }
		public float? environmentTimeMul { get; set; }
		public float? environmentNightTimeMul { get; set; }
		public string gameTime { get; set; }
		private static char? ReadChar(string value) {
			if(string.IsNullOrWhiteSpace(value)) {
				return null;
			}
			return value[0];
		}

		private static int? ReadInt(string value) {
			int i;
			if(!int.TryParse(value, out i)) {
				return null;
			}
			return i;
		}

		private static float? ReadFloat(string value) {
			float i;
			if(!float.TryParse(value, out i)) {
				return null;
			}
			return i;
		}

		/// <summary>
		/// Parses and clamps: with 0 and 64, "100" gives 64, "-3" gives 0 and "abc" gives null.
		/// </summary>
		private static float? ReadFloatClamp(string value,float min, float max) {
			float i;
			if(!float.TryParse(value, out i)) {
				return null;
			}
			if (float.TryParse (value, out i)) {
				i = Math.Min (max, i);
				i = Math.Max (min, i);
				return i;
			}
			return null;
		}

		private static bool? ReadBool(string value) {
			if(value == "t") {
				return true;
			}
			if(value == "f") {
				return false;
			}
			return null;
		}

		public static GameTags Parse(string value) {
			GameTags gameTags = new GameTags() {
				                                  };
			// "battleye,,mod,mod" yields battleye and mod, because empty pieces are dropped and
			// the hash set removes repeats. A null value throws here.
			IEnumerable<string> strings = value.Split(',').Where(part => part.Length > 0).Select(part => part).ToHashSet();
			foreach(string part in strings) {
				// Case is ignored, so BattlEye and BATTLEYE both set the flag.
				if(part.Equals("battleye",StringComparison.OrdinalIgnoreCase)) {
					gameTags.BattlEye = true;
				}
                else if (part.Equals("no3rd", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.disable3rdPerson = true;
                }
                else if (part.Equals("external", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.external = true;
                }
                else if (part.Equals("privHive", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.privateHive = true;
                }
                else if (part.Equals("mod", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.mod = true;
                }
                else if (part.Equals("allowedFilePatching", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.AllowedFilePatching = 1;
                }
                else if (part.Length >= 5 && part.Substring(0,5).Equals("shard", StringComparison.OrdinalIgnoreCase))
                {
                    // Keeps the text after the prefix: shard123 gives "123", and a bare shard
                    // gives an empty string.
                    gameTags.shardID = part.Substring(5);
                }
                else if (part.Length >= 3 && part.Substring(0, 3).Equals("lqs", StringComparison.OrdinalIgnoreCase))
                {
                    // lqs12 gives 12; lqs with missing or bad digits gives null rather than
                    // throwing.
                    gameTags.loginQueueSize = ReadInt(part.Substring(3));
                }
                else if (part.Length >= 3 && part.Substring(0, 3).Equals("etm", StringComparison.OrdinalIgnoreCase))
                {
                    // etm8 gives 8, and etm100 is clamped to 64.
                    gameTags.environmentTimeMul = ReadFloatClamp(part.Substring(3),0,64);
                }
                else if (part.Length >= 4 && part.Substring(0, 4).Equals("entm", StringComparison.OrdinalIgnoreCase))
                {
                    gameTags.environmentNightTimeMul = ReadFloatClamp(part.Substring(4), 0, 64);
                }
                else if (part.Length == 5)
                {
                    // Any other five-character part becomes the time text with the multipliers
                    // appended, taking whatever values were read earlier in the loop: 15:30 after
                    // etm4 gives 15:30D4N, since a null multiplier adds nothing.
                    gameTags.gameTime = part+ "D" + gameTags.environmentTimeMul + "N" + gameTags.environmentNightTimeMul;
                }
			}
			return gameTags;
		}
	}
}
