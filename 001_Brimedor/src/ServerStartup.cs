/*
 * Singleton service with no members beyond what ServiceSingleton supplies.
 */
using UnityEngine;

public class ServerStartup : ServiceSingleton<ServerStartup>
{
}
