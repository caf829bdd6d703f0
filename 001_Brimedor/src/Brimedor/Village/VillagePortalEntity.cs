/*
 * Village entity for a campaign portal. After base setup it logs an error for an empty campaign
 * name or a warning for a missing campaign rule. Destroying it also removes its GameObject.
 */
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
  public class VillagePortalEntity : VillageEntity
  {
    public override void Create()
    {
      base.Create();
      if (string.IsNullOrEmpty(CampaignName))
      {
        Log.ErrorNullRef("Village", "CampaignName " + this, this);
        return;
      }

      if (CampaignRule == null)
      {
        Log.WarnNullRef("Village", "CampaignRule (" + CampaignName + ")", this);
      }
    }

    public override void Destroy()
    {
      base.Destroy();
      Object.Destroy(GameObject);
    }
  }
}
