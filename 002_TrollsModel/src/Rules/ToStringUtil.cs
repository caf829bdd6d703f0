using System.Reflection;
using System.Text;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Debug text of a rule: its type and its public fields and properties, e.g.
	/// "UnitTexture{Health=0.666, Tag=Head, ...}".
	/// </summary>
	public static class ToStringUtil
	{
		public static string ToString(object obj)
		{
			if (obj == null) return "null";
			var builder = new StringBuilder();
			builder.Append(obj.GetType().Name).Append("{");
			string separator = "";
			foreach (MemberInfo member in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)) {
				var field = member as FieldInfo;
				var property = member as PropertyInfo;
				if (field == null && (property == null || !property.CanRead || property.GetIndexParameters().Length > 0)) continue;
				builder.Append(separator).Append(member.Name).Append("=").Append(field != null ? field.GetValue(obj) : property.GetValue(obj, null));
				separator = ", ";
			}
			return builder.Append("}").ToString();
		}
	}
}
