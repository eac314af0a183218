/*
 * CommandToken is a Guid-backed value type compared only by its Id; CommandTokens holds the
 * predefined tokens for downloading, deleting and synchronizing.
 */
namespace Launcher.Extensions.Models
{
	public struct CommandToken : System.IEquatable<CommandToken>
	{
		public System.Guid Id { get; private set; }

		public CommandToken(System.Guid id): this()
		{
			Id = id;
		}

		public bool Equals(CommandToken other)
		{
			return Id.Equals(other.Id);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Null, or a boxed object of another type, is never equal; only a boxed CommandToken
			// goes on to the Id comparison.
			return obj is CommandToken && Equals((CommandToken)obj);
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public static bool operator ==(CommandToken left, CommandToken right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(CommandToken left, CommandToken right)
		{
			return !left.Equals(right);
		}
	}

	/// <summary>
	/// Because equality is by Guid, any token built with the same Guid compares equal to these
	/// fields under ==.
	/// </summary>
	public static class CommandTokens
	{
		public static readonly CommandToken Downloading = new CommandToken(System.Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641910"));
		public static readonly CommandToken Deleting = new CommandToken(System.Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641912"));
		public static readonly CommandToken Synchronizing = new CommandToken(System.Guid.Parse("D95730F8-7734-4CCE-AF9A-F0D5C9641913"));
	}
}
