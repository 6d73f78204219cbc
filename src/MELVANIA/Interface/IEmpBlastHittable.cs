/*
 * Contract for objects that take a damage amount from an EMP blast.
 */
namespace MELVANIA.Interface
{
    public interface IEmpBlastHittable
    {
        void EmpBlastHit( float damage );
    }
}
