/*
 * Turns a non-null list of command-line parameters into an ICommandParameters.
 */
using System.Collections.Generic;

using Utils;

namespace Launcher
{
	internal interface ICommandParametersParser
	{
		ICommandParameters Parse([NotNull] IList<string> parameters);
	}
}
