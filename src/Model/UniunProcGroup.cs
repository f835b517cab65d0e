using System;

namespace Calculator.Model
{
    public class UniunProcGroup : IEquatable<UniunProcGroup>, ICloneable, IComparable
    {
        /// <summary>
        /// Процессор.
        /// </summary>
        public Processor Proc;
        /// <summary>
        /// Группа.
        /// </summary>
        public Group Group;
        /// <summary>
        /// Загрузка процессора при работе с группой камер.
        /// </summary>
        public double UsageCPU;
        /// <summary>
        /// Необходимое память при работе с группой камер.
        /// </summary>
        public double NeedRAM;

        public UniunProcGroup()
        {
        }

        public UniunProcGroup(Processor CurrProc, Group CurrGroup)
        {
            Proc = CurrProc;
            Group = CurrGroup;
        }

        /// <summary>
        /// Сравнение единички процессора и группы
        /// с единичкой процессора и заданой группой.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(UniunProcGroup other)
        {
            // == compares references, since neither Processor nor Group defines the operator.
            // Processor's name-based Equals is not used here.
            bool EqualProc = (Proc == other.Proc);
            bool EqualGroup = (Group == other.Group);
            return EqualProc && EqualGroup;
        }

        /// <summary>
        /// Определяет потребление процессора, требуемое для одной камеры данной группы обработку,
        /// путем деления аттрибута UsageCPU (хранящей потребление процессором группы камер) на количество камер в группе.
        /// </summary>
        /// <returns></returns>
        public double GetOneCamCPU()
        {
            // Zero usage returns -1 instead of a per-camera value. Find builds UsageCPU as
            // per-camera usage times the camera count, so zero cameras end up here. A missing
            // count divides by 1.
            if (UsageCPU == 0)
                return -1;
            else return UsageCPU / (Group.Param.CountCamers ?? 1);
        }

        public override string ToString()
        {
            return Proc.Name + ": " + Group.Name;
        }

        /// <summary>
        /// Определяет тип как копируемый
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new UniunProcGroup()
            {
                Proc = (Processor)Proc.Clone(),
                NeedRAM = NeedRAM,
                UsageCPU = UsageCPU,
                Group = (Group)Group.Clone()
            };
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            UniunProcGroup objAsPart = obj as UniunProcGroup;
            if (objAsPart == null)
                throw new ArgumentException("Object is not a UniunProcGroup");
            else
            {
                double UsageCPU1 = this.UsageCPU == 0 ? 0 : this.UsageCPU/(this.Group.Param.CountCamers ?? 1);
                double UsageCPU2 = objAsPart.UsageCPU == 0 ? 0 : objAsPart.UsageCPU/(objAsPart.Group.Param.CountCamers ?? 1);
                
                // The order is reversed: a larger per-camera load sorts first, giving the
                // heaviest-first order that GetCountSystems packs in. Unlike GetOneCamCPU, zero
                // usage counts as 0 here, also for a group with no cameras.
                if (UsageCPU1 < UsageCPU2)
                    return 1;
                else if (UsageCPU1 == UsageCPU2)
                    return 0;
                else
                    return -1;
            }
        }
    }
}
