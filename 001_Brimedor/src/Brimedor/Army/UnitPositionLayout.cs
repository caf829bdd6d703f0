/*
 * Holds editable local positions for unit slots and, when selected in the editor, draws a 100 by
 * 200 wire box at each position in this object's space.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Army
{
    public class UnitPositionLayout : MonoBehaviour
    {
        [SerializeField] private List<Vector3> positions;

        private readonly Vector3 size = new Vector3(100, 200);

        public List<Vector3> Positions { get { return positions; } set { positions = value; } }

        public void OnDrawGizmosSelected()
        {
            Gizmos.matrix = this.transform.localToWorldMatrix;
            for (var i = 0; i < Positions.Count; ++i)
            {
                var position = Positions[i];
                
                Gizmos.DrawWireCube(position, size);
            }
        }
    }
}
