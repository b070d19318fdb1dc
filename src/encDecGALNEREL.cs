namespace galnerel
{
    /// <summary>
    /// Any handler must take three ints in the order min, max, value.
    /// </summary>
    public delegate void CryptoProgressCallBack(int min, int max, int value);
}
