using UnityEngine;

/// <summary>
/// 用于传递整形的回调
/// </summary>
public delegate void CallbackInt(int num);

/// <summary>
/// Callback for passing a 2D collider, such as the one hit by a trigger contact.
/// </summary>
public delegate void CallbackCollider2D(Collider2D value);

/// <summary>
/// 用于传递浮点数
/// </summary>
public delegate void CallbackFloat(float num);

/// <summary>
/// 用于传递回调
/// </summary>
public delegate void Callback();

/// <summary>
/// 返回值数字的回调
/// </summary>
public delegate void CallbackNumberBox(NumberBox num);

/// <summary>
/// 用于传递那给s
/// </summary>
public delegate void CallbackString(string value);

/// <summary>
/// 用于传递uri
/// </summary>
public delegate void CallbackUri(System.Uri value);

/// <summary>
/// 用于三维的回调
/// </summary>
public delegate void CallbackVector3(Vector3 value);

/// <summary>
/// 用于武器的回调
/// </summary>
public delegate void CallbackWeapon(Weapon weapon);

/// <summary>
/// 舰船控制信息的回调
/// </summary>
public delegate Control.ShipOprate CallbackOprate(Vector3 value, int souce);

/// <summary>
/// Callback for passing two integers; their meaning is set by each caller.
/// </summary>
public delegate void CallbackIntInt(int num1, int num2);
/// <summary>
/// Callback for passing full 2D collision data, including contact points, rather than just the
/// collider.
/// </summary>
public delegate void CallbackCollision2D(Collision2D value);
