/*
 * On click, opens the mail composer with MailService's default title and body.
 */
using Brimedor;
using UnityEngine;

public class MailButton : MonoBehaviour
{

	void OnClick()
	{
		string title = MailService.DefaultMailTitleLoc;
		string body  = MailService.DefaultMailBodyLoc;
		Singleton<MailService>.Instance.ShowComposer(title, body);
	}
}
