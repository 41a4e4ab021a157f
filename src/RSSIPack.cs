/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace eLeReSConfigurator
{
	class RSSIPack
	{
		public RSSIPack()
		{
		}
	}
}
