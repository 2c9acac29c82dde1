/*
 * Declares an IModule implementation for the dialplan contract that adds no members of its own.
 */
using ServiceRegister;

namespace CYVITIX.Dialplans.Contract;

public class DialplanModule : IModule
{
}
