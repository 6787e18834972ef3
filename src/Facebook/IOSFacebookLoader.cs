/*
 * Supplies the iOS Facebook implementation to the compiled loader through the component factory.
 */
namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        override protected IFacebook fb { get { return FBComponentFactory.GetComponent<IOSFacebook>(); } }
    }
}
