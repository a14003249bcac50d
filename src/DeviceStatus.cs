namespace SelreRen
{
    /// <summary>
    /// Device.Status: a tablet whose product key has been activated.
    /// </summary>
    public enum DeviceStatus
    {
        Activated = 1,
    }
}
