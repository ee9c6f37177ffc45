/*
 * Mirror message carrying a ship's data and path; the constructor substitutes a new ShipStruct for
 * null.
 */
using Mirror;

public struct ShipNetworkMessage : NetworkMessage
{
    public string m_ShipPath;
    public ShipStruct m_ShipStruct;
    public ShipNetworkMessage(ShipStruct ship, string path)
    {
        if (ship == null)
        {
            ship = new ShipStruct();
        }
        m_ShipStruct = ship;
        m_ShipPath = path;
    }
}
