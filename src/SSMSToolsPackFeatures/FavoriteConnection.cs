/*
 * Plain data holder for one favorite connection: id, sort position, connection info, color and
 * creation time.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using System;
using System.Drawing;

internal sealed class FavoriteConnection
{
    public Guid Id;

    public int SortOrder;

    public UIConnectionInfo ConnectionInfo;

    public Color CustomColor;

    public DateTime CreatedOn;
}
