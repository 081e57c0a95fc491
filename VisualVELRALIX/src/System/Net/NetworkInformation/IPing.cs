namespace System.Net.NetworkInformation
{
    /// <summary>
    /// Interface de la funcion ping, de forma tal que permita realizar mocks
    /// </summary>
    public interface IPing
    {
        IPStatus Send(string Uri);
    }
}
