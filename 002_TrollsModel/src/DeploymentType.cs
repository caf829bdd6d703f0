/*
 * Names the server environment a build targets: live, development or local.
 */
namespace TrollsModel
{
		public enum DeploymentType {
				Live,
				Dev,
				Local,
		}
}
