namespace Telretor.Entities
{
    /// <summary>
    /// A node that can be taken out of the scene (Node.Destroy).
    /// </summary>
    public interface IRemovable
    {
        void Destroy();
    }
}
