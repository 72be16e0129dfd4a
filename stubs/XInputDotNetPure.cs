// Stand-in for the XInputDotNet gamepad plug-in: 13 scripts import its namespace and call nothing in it.
namespace XInputDotNetPure { }
