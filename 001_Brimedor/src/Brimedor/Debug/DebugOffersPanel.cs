/*
 * The offers debug tab. Its dropdown lists every LocationType name. Picking one asks Offers for
 * that location's offers and rebuilds the list with one DebugOfferEntry row per offer.
 */
using System.Collections.Generic;
using System.Linq;
using Brimedor.Village.UI;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug {
	public class DebugOffersPanel : AbstractDebugComponentPanel<DebugOffersPanel> {
		[SerializeField] private GameObject offerEntryPrefab;
		[SerializeField] private Transform offerContent;

		private List<string> locationNames;
		private List<string> offerFilterNames;

		/// <summary>
		/// Preselected in the dropdown. It is also the value kept until the user picks a different
		/// location.
		/// </summary>
		private TrollsModel.LocationType location = LocationType.OfferMenu;

		protected override void CreateComponents() {
			// Clears any earlier items so that rebuilding the panel does not add a second
			// dropdown.
			DestroyItems();
			locationNames = System.Enum.GetNames(typeof (LocationType)).ToList();
			AddDropdown("Location", locationNames, OnLocationTypeChanged, System.Enum.GetName(typeof(LocationType), location));
		}

		private void OnLocationTypeChanged(int locationType) {
			// The dropdown lists the enum names, aliases included, so the index is read by name.
			location = (LocationType) System.Enum.Parse(typeof(LocationType), locationNames[locationType]);
			Offers.Instance.Find(location, CreateOffers);
		}

		private void CreateOffers(IEnumerable<Offer> offers) {
			// Old rows are destroyed first, so each lookup replaces the list instead of adding to
			// it.
			offerContent.DestroyChildren();

			foreach (var e in offers) {
				var offerEntry = offerContent.InstantiateChild<DebugOfferEntry>(offerEntryPrefab);
				offerEntry.UpdateLayout(e);
			}
		}
	}
}
