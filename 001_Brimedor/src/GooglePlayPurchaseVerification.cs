/*
 * Registers a Singleton type for Google Play purchase verification, with no members of its own.
 */
using Brimedor;

public class GooglePlayPurchaseVerification : Singleton<GooglePlayPurchaseVerification>
{
}
