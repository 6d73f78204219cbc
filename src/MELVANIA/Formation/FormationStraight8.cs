/*
 * Extends the column to eight rows. SixthRow and SeventhRow each chain the next row after delay,
 * and EighthRow places the last enemy and destroys the formation; rows one to five come from the
 * earlier Straight classes.
 */
using UnityEngine;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1
    /// 1
    /// 1
    /// 1
    /// 1
    /// 1
    /// 1
    /// 1
    /// </summary>

    public class FormationStraight8 : FormationStraight6
    {
        protected override void SixthRow()
        {
            OneOnRowCenter();
            Invoke(nameof(SeventhRow), delay);
        }

        protected override void SeventhRow()
        {
            OneOnRowCenter();
            Invoke(nameof(EighthRow), delay);
        }

        protected override void EighthRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
    
}
