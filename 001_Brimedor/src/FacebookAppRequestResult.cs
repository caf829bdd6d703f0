/*
 * Deserialization target for a Facebook app-request listing: a list of requests plus paging. Each
 * request's data string is decoded into AppRequestData only when ParseData is called. Until then,
 * or when the data string is empty, FromPlayerId returns null and RequestType returns 0. The From
 * and To helpers return null when the matching user object is absent.
 */
using System.Collections.Generic;
using System.Text;
using Prime31;
using TrollsModel;

public class FacebookAppRequestResult
{
	public class Data
	{
		public class User
		{
			public string id;
			public string name;
		}

		public string id;
		public string data;
		public User from;
		public User to;
		public string created_time;

		public string FromFacebookId
		{
			get { return from != null ? from.id : null; }
		}
		public string FromFacebookName
		{
			get { return from != null ? from.name : null; }
		}
		public string ToFacebookId
		{
			get { return to != null ? to.id : null; }
		}

		private AppRequestData appRequestData;

		public string FromPlayerId
		{
			get { return appRequestData != null ? appRequestData.PlayerId : null; }
		}

		public AppRequestData.AppRequestType RequestType
		{
			// Returns 0, the enum's default, when no payload has been parsed.
			get { return appRequestData != null ? appRequestData.Type : 0; }
		}

		public void ParseData()
		{
			if (string.IsNullOrEmpty(data))
				return;

			// Protobufs.ToData decodes the data string into an AppRequestData.
			appRequestData = Protobufs.ToData<AppRequestData>(data);
		}

		public override string ToString()
		{
			return "{id:" + id + ", RequestType:" + RequestType + ", FromPlayerId:" + FromPlayerId + ", FromFacebookId:" + FromFacebookId + ", FromFacebookName:" + FromFacebookName + ", CreatedTime:" + created_time + "}";
		}
	}

	public List<Data> data;
	public FacebookResultsPaging paging;

	public override string ToString()
	{
		var sb = new StringBuilder();
		sb.AppendLine("[");
		// A null data list makes both ToString and ParseData throw NullReferenceException.
		foreach (var requestData in data)
		{
			sb.AppendLine(requestData.ToString());
		}
		sb.AppendLine("]");
		return sb.ToString();
	}

	public void ParseData()
	{
		// ParseData must run before reading FromPlayerId or RequestType on any entry.
		foreach (var d in data)
		{
			d.ParseData();
		}
	}
}
