// Stand-in for Mirror's NetworkDiscoveryBase: LAN discovery inside this process. A request goes to every advertising discovery of the same kind here (no UDP broadcast); request and response are written and read with the generated serializers.
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace Mirror.Discovery;

public abstract class NetworkDiscoveryBase<Request, Response> : MonoBehaviour
    where Request : NetworkMessage
    where Response : NetworkMessage
{
    static readonly List<NetworkDiscoveryBase<Request, Response>> advertisers = new List<NetworkDiscoveryBase<Request, Response>>();

    public long secretHandshake;
    public int serverBroadcastListenPort = 47777;
    public float ActiveDiscoveryInterval = 3;
    bool discovering;
    float requestTimer;

    public virtual void Start() { }

    public virtual void Update()
    {
        if (discovering && (requestTimer -= Time.deltaTime) <= 0)
        {
            BroadcastDiscoveryRequest();
        }
    }

    public virtual void OnDestroy() { StopDiscovery(); }

    /// <summary>
    /// Hands ProcessRequest and ProcessResponse a DnsEndPoint built from the in-process address and
    /// this object's listen port. Mirror passes the IPEndPoint that the UDP packet came from.
    /// </summary>
    EndPoint LocalEndPoint() { return new DnsEndPoint(InProcessTransport.Address, serverBroadcastListenPort); }

    public void AdvertiseServer()
    {
        if (!advertisers.Contains(this))
        {
            advertisers.Add(this);
        }
    }

    public void StartDiscovery()
    {
        discovering = true;
        BroadcastDiscoveryRequest();
    }

    // as Mirror's: closes both ends, so this stops advertising too
    public void StopDiscovery()
    {
        discovering = false;
        advertisers.Remove(this);
    }

    public void BroadcastDiscoveryRequest()
    {
        requestTimer = ActiveDiscoveryInterval;
        NetworkWriter writer = new NetworkWriter();
        writer.WriteInt64(secretHandshake);
        writer.Write(GetRequest());
        byte[] request = writer.ToArray();
        foreach (NetworkDiscoveryBase<Request, Response> server in advertisers.ToArray())
        {
            if (server != null && discovering)
            {
                server.ReceiveRequest(request, this);
            }
        }
    }

    void ReceiveRequest(byte[] data, NetworkDiscoveryBase<Request, Response> client)
    {
        NetworkReader reader = new NetworkReader(data);
        if (reader.ReadInt64() != secretHandshake)
        {
            return;
        }
        Response info = ProcessRequest(reader.Read<Request>(), client.LocalEndPoint());
        if (info == null)
        {
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.WriteInt64(secretHandshake);
        writer.Write(info);
        client.ReceiveResponse(writer.ToArray(), LocalEndPoint());
    }

    void ReceiveResponse(byte[] data, EndPoint endpoint)
    {
        NetworkReader reader = new NetworkReader(data);
        if (reader.ReadInt64() == secretHandshake)
        {
            ProcessResponse(reader.Read<Response>(), endpoint);
        }
    }

    protected virtual Request GetRequest() { return default(Request); }

    protected abstract Response ProcessRequest(Request request, EndPoint endpoint);

    protected abstract void ProcessResponse(Response response, EndPoint endpoint);
}
