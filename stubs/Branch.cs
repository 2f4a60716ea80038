// Stand-in for the Branch deep-link SDK: hands the game the data of the link it was opened with.
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public class Branch
{
	public delegate void BranchCallbackWithBranchUniversalObject(BranchUniversalObject universalObject, BranchLinkProperties linkProperties, string error);

	/// JSON text of the link data the app was opened with (the host sets it from --link); null: no link.
	public static string OpenedWithLink;

	public static void initSession(BranchCallbackWithBranchUniversalObject callback)
	{
		if (OpenedWithLink == null)
		{
			callback(null, null, "The app was not opened from a link");
		}
		else
		{
			callback(new BranchUniversalObject { metadata = OpenedWithLink }, new BranchLinkProperties(), null);
		}
	}
}

public class BranchUniversalObject
{
	/// The link data, itself JSON text.
	public string metadata { get; set; }

	public string ToJsonString()
	{
		return JsonSerializer.Serialize(this, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}
}

public class BranchLinkProperties
{
	public string ToJsonString()
	{
		return JsonSerializer.Serialize(this);
	}
}
