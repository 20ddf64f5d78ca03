/*
 * Models a payment process and its ordered list of instalments, and splits the outstanding amount
 * across them. The outstanding amount is always Amount plus Interest minus the PaidValue of every
 * instalment, and only instalments with PaidValue 0 are ever re-priced. SetInstalmentsCount grows
 * or shrinks the list and spreads the amount. updateInstalmentValue keeps one instalment's value
 * and spreads the rest over the other unpaid ones. Both methods then push any rounding difference
 * onto a single unpaid instalment, so the unpaid values add up exactly to the outstanding amount.
 * GetInstalmentsForGrid turns the same list into a table for display.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Payment
{
    /// <summary>
    /// Entidade do Processo de Pagamento
    /// </summary>
    public class KLPayment : OBROTRA.BusinessObjects.Payment.objPayment
    {
        /// <summary>
        /// List order matters: position 0 is the one that takes a fixed first amount, the last
        /// position takes a fixed last amount, and due dates are offset by each entry's index.
        /// </summary>
        public List<KLPaymentDetail> Instalments;

        /// <summary>
        /// Identificador do Processo de Pagamento
        /// </summary>
        public string EntryNumber
        {
            get;
            set;
        }

        /// <summary>
        /// DATA DE ENTRADA:
        /// </summary>
        public DateTime? EntryDate
        {
            get;
            set;
        }

        /// <summary>
        /// TIPO E ESTADO:
        /// </summary>
        public string TypeStatus
        {
            get;
            set;
        }
        /// <summary>
        /// ESTADO DO DOCUMENTO, ESTADO DO PROCESSO, SUBESTADO
        /// </summary>
        public string DocStatusCaseSubStatus
        {
            get;
            set;
        }

        /// <summary>
        /// NUMERO DO PROCESSO
        /// </summary>
        public string FolderReference
        {
            get;
            set;
        }

        /// <summary>
        /// TIPO DE TÍTULO
        /// </summary>
        public string DocumentType
        {
            get;
            set;
        }

        /// <summary>
        /// PROCESSO EXECUTIVO
        /// </summary>
        public string CaseReference
        {
            get;
            set;
        }

        public bool HasInstallments
        {
            get;
            set;
        }

        /// <summary>
        /// The list is created here, so the calculation methods can iterate it without null checks
        /// on a fresh object.
        /// </summary>
        public KLPayment()
        {
            Instalments = new List<KLPaymentDetail>();
        }

        /// <summary>
        /// Builds one table row per instalment in list order; IDs come from the instalment, and
        /// Valor is its current Value.
        /// </summary>
        public DataTable GetInstalmentsForGrid()
        {
            DataTable grid = new DataTable();
            grid = new DataTable();
            grid.Columns.Add("IDPagamento", typeof(int));
            grid.Columns.Add("IDPagamentoPrestacao", typeof(int));
            grid.Columns.Add("Prestacao", typeof(int));
            grid.Columns.Add("Valor", typeof(decimal));
            grid.Columns.Add("DataVencimento", typeof(DateTime));
            grid.Columns.Add("DataPagamento", typeof(DateTime));
            grid.Columns.Add("Oficio", typeof(string));
            grid.Columns.Add("Alerta", typeof(string));
            // Rows.Add() with no values fills these two columns from their defaults, so every row
            // gets the same fixed labels.
            grid.Columns["Oficio"].DefaultValue = "Ofício";
            grid.Columns["Alerta"].DefaultValue = "Alerta";

            DataRow row;
            // Prestacao is a 1-based running number, not a stored field: the third instalment in
            // the list shows 3 whatever its IDs are.
            int instalmentCount = 1;

            foreach (KLPaymentDetail p in this.Instalments)
            {
                row = grid.Rows.Add();
                row["IDPagamento"] = p.IDKLPayment;
                row["IDPagamentoPrestacao"] = p.IDKLPaymentDetail;
                row["Prestacao"] = instalmentCount++;
                row["Valor"] = p.Value;
                // A null date or DateTime.MinValue leaves the cell as DBNull, so empty dates show
                // blank rather than as year 1.
                if (p.ExpirationDate != null)
                {
                    if ((DateTime)p.ExpirationDate > DateTime.MinValue)
                    {
                        row["DataVencimento"] = p.ExpirationDate;
                    }
                }
                if (p.PaymentDate != null)
                {
                    if ((DateTime)p.PaymentDate > DateTime.MinValue)
                    {
                        row["DataPagamento"] = p.PaymentDate;
                    }
                }
            }
            return grid;
        }

        /// <summary>
        /// Recalculates values only; with no start date or frequency, expiration dates are left
        /// untouched.
        /// </summary>
        public EnumCalcInstalmentsReturn SetInstalmentsCount(int countInstalments)
        {
            return SetInstalmentsCount(countInstalments, null, null, null, null);
        }

        /// <summary>
        /// Example with Amount+Interest 100, nothing paid, an empty list and countInstalments 3:
        /// three new entries are added, each gets Math.Round(100/3, 2) = 33.33, the sum 99.99 is
        /// 0.01 short, and the last one becomes 33.34. With a fixed last amount of 10, the values
        /// become 45, 45 and 10.
        /// </summary>
        public EnumCalcInstalmentsReturn SetInstalmentsCount(int countInstalments, DateTime? beginDate, int? monthFrequency, decimal? firstInstallmentAmmout, decimal? lastInstallmentAmmout)
        {
            decimal total, notPaidValue, instSum;
            var paidValue = 0m;
            KLPaymentDetail newInstalment;
            int countDueIntalments;

            // paidValue sums PaidValue over all instalments, so notPaidValue can be zero or
            // negative once payments reach or pass the total.
            total = this.Amount + this.Interest;
            notPaidValue = 0m;
            Instalments.ForEach(inst => paidValue += inst.PaidValue);
            notPaidValue = total - paidValue;

            // Same count: when every instalment is already paid, returns OK at once and skips both
            // the rounding fix and the date calculation.
            if (countInstalments == Instalments.Count)
            {
                countDueIntalments = Instalments.FindAll(inst => inst.PaidValue == 0).Count;
                if (countDueIntalments > 0)
                {
                    Instalments.ForEach(inst => calcNotPaidInstallmentAmmount(inst, notPaidValue, countDueIntalments, firstInstallmentAmmout, lastInstallmentAmmout));
                }
                else
                {
                    return EnumCalcInstalmentsReturn.OK;
                }
            }
            else if (countInstalments > Instalments.Count)
            {
                // Growing while nothing is owed returns IsPaid and adds no entries.
                if (notPaidValue > 0)
                {
                    while (Instalments.Count < countInstalments)
                    {
                        newInstalment = new KLPaymentDetail();
                        // ID -1 marks an instalment not yet stored;
                        // PaymentBusinessRules.SavePayment keeps only positive IDs when deleting
                        // old details.
                        newInstalment.IDKLPaymentDetail = -1;
                        newInstalment.IDKLPayment = this.IDKLPayment;
                        Instalments.Add(newInstalment);
                    }
                    countDueIntalments = Instalments.FindAll(inst => inst.PaidValue == 0).Count;
                    Instalments.ForEach(inst => calcNotPaidInstallmentAmmount(inst, notPaidValue, countDueIntalments, firstInstallmentAmmout, lastInstallmentAmmout));
                }
                else
                {
                    return EnumCalcInstalmentsReturn.IsPaid;
                }
            }
            else if (countInstalments < Instalments.Count)
            {
                if (notPaidValue <= 0)
                {
                    // Nothing is owed here, so unpaid entries at index countInstalments or higher
                    // are dropped.
                    Instalments.RemoveAll(inst => inst.PaidValue == 0 && Instalments.IndexOf(inst) >= countInstalments);
                }
                else
                {
                    // The target is raised to at least one more than the number of paid
                    // instalments. For example, with 4 paid instalments and a request for 2, the
                    // target becomes 5, so an unpaid slot remains for the outstanding amount.
                    var paidInst = Instalments.FindAll(inst => inst.PaidValue > 0).Count;
                    if (paidInst + 1 > countInstalments)
                    {
                        countInstalments = paidInst + 1;
                    }
                    Instalments.RemoveAll(inst => inst.PaidValue == 0 && Instalments.IndexOf(inst) >= countInstalments);
                }
                // The count of unpaid instalments is taken after removal, so the outstanding
                // amount is divided over the entries that remain.
                countDueIntalments = Instalments.FindAll(inst => inst.PaidValue == 0).Count;
                Instalments.ForEach(inst => calcNotPaidInstallmentAmmount(inst, notPaidValue, countDueIntalments, firstInstallmentAmmout, lastInstallmentAmmout));
            }

            // Only unpaid values are summed, because notPaidValue already excludes what was paid.
            instSum = 0m;
            Instalments.ForEach(inst =>
            {
                if (inst.PaidValue == 0) instSum += inst.Value;
            });
            {
                if (instSum != notPaidValue)
                {
                    // The remainder goes on the last unpaid instalment, or on the unpaid one before
                    // it when the last has a fixed amount, so the fixed value stays exact.
                    var indexInst = Instalments.FindLastIndex(inst => inst.PaidValue == 0);
                    if (lastInstallmentAmmout != null && indexInst == Instalments.Count - 1 && indexInst > 0)
                    {
                        var prevInst = Instalments.FindLastIndex(indexInst - 1, inst => inst.PaidValue == 0);
                        if (prevInst >= 0) indexInst = prevInst;
                    }
                    if (indexInst >= 0)
                    {
                        Instalments[indexInst].Value += (notPaidValue - instSum);
                    }
                }
                // Dates are recalculated only when both a start date and a frequency are given.
                if (beginDate != null && monthFrequency != null)
                {
                    calcInstallmentsDate((DateTime)beginDate, (int)monthFrequency);
                }

                return EnumCalcInstalmentsReturn.OK;
            }
        }

        /// <summary>
        /// Each date is computed from beginDate and the entry's index, not from the previous date.
        /// With 31 Jan and frequency 1, index 1 gets the last day of February, because AddMonths
        /// clamps to the month's end, and index 2 gets 31 Mar. Paid instalments are re-dated too.
        /// </summary>
        private void calcInstallmentsDate(DateTime beginDate, int monthFrequency)
        {
            Instalments.ForEach(inst => inst.ExpirationDate = beginDate.AddMonths(monthFrequency * Instalments.IndexOf(inst)));
        }

        /// <summary>
        /// Called once per instalment. The fixed-amount deductions are recomputed on every call,
        /// and countDueIntalments is a copy, so each call sees the same base numbers.
        /// </summary>
        private void calcNotPaidInstallmentAmmount(KLPaymentDetail inst, decimal notPaidValue, int countDueIntalments, decimal? firstInstallmentAmmout, decimal? lastInstallmentAmmout)
        {
            if (inst.PaidValue > 0) return;
            decimal newAmmount = notPaidValue;
            // A fixed first amount is taken out of the shared pool only while instalment 0 is
            // unpaid, and the same holds for the last one. A paid end instalment keeps its value,
            // and the fixed amount is not applied.
            if (firstInstallmentAmmout != null && Instalments[0].PaidValue == 0)
            {
                newAmmount -= (decimal)firstInstallmentAmmout;
                countDueIntalments--;
            }
            if (lastInstallmentAmmout != null && Instalments[Instalments.Count - 1].PaidValue == 0)
            {
                newAmmount -= (decimal)lastInstallmentAmmout;
                countDueIntalments--;
            }

            if (firstInstallmentAmmout != null && Instalments.IndexOf(inst) == 0)
            {
                inst.Value = (decimal)firstInstallmentAmmout;
            }
            else if (lastInstallmentAmmout != null && Instalments.IndexOf(inst).Equals(Instalments.Count - 1))
            {
                inst.Value = (decimal)lastInstallmentAmmout;
            }
            else
            {
                // Example: outstanding 100, 4 unpaid, fixed first 10 and last 20: the pool is 70
                // over 2 entries, so each middle one gets 35.
                inst.Value = Math.Round(newAmmount / countDueIntalments, 2);
            }
        }

        /// <summary>
        /// Keeps the given instalment's current Value, not the value argument, and spreads the rest
        /// of the outstanding amount evenly over the other unpaid instalments. The value argument
        /// is only compared when no instalment is unpaid.
        /// </summary>
        public EnumCalcInstalmentsReturn updateInstalmentValue(KLPaymentDetail instalment, decimal value)
        {
            decimal instalmentValue;
            var paidValue = 0m;
            decimal total, notPaidValue, instSum;
            int countDueIntalments;

            total = this.Amount + this.Interest;
            notPaidValue = 0m;
            Instalments.ForEach(inst => paidValue += inst.PaidValue);
            notPaidValue = total - paidValue;

            if (notPaidValue >= 0)
            {
                countDueIntalments = Instalments.FindAll(inst => inst.PaidValue == 0).Count;
                if (countDueIntalments > 0)
                {
                    var othersCount = countDueIntalments;
                    var othersValue = notPaidValue;
                    // If the given instalment is not in the list or is already paid, it is not
                    // deducted, and all unpaid entries share the full outstanding amount.
                    if (Instalments.Contains(instalment) && instalment.PaidValue == 0)
                    {
                        othersCount--;
                        othersValue -= instalment.Value;
                    }
                    if (othersCount > 0)
                    {
                        // Example: outstanding 100, 4 unpaid, the given one worth 50: the others
                        // get round(50/3, 2) = 16.67 each, the total is 100.01, and the last other
                        // unpaid one drops to 16.66.
                        instalmentValue = Math.Round(othersValue / othersCount, 2);
                        Instalments.ForEach(inst =>
                        {
                            if (inst.PaidValue == 0)
                            {
                                if (inst != instalment)
                                    inst.Value = instalmentValue;
                            }
                        });
                    }
                }
                else
                {
                    // With every instalment paid but an amount still outstanding, a value below
                    // that amount is rejected as LowerValue.
                    if (value < notPaidValue) return EnumCalcInstalmentsReturn.LowerValue;
                }

                instSum = 0m;
                Instalments.ForEach(inst =>
                {
                    if (inst.PaidValue == 0) instSum += inst.Value;
                });
                if (instSum != notPaidValue)
                {
                    // The rounding difference goes to the last unpaid instalment other than the
                    // given one; when there is none, to the last instalment.
                    var indexInst = Instalments.FindLastIndex(inst => inst.PaidValue == 0 && inst != instalment);
                    if (indexInst < 0) indexInst = Instalments.Count - 1;
                    Instalments[indexInst].Value += (notPaidValue - instSum);
                }
            }
            else
            {
                // A negative outstanding amount means the payments already exceed Amount plus
                // Interest; nothing is changed.
                return EnumCalcInstalmentsReturn.HigherValue;
            }

            return EnumCalcInstalmentsReturn.OK;
        }
        /// <summary>
        /// Obter uma lista de prestações em função da informação do proc-pag
        /// Metodo desenvolvido para obter o contador de prestações (Extracto Remunerações) de DEC e INDEC 
        /// </summary>
        /// <param name="instalment">Dados da prestação já criadas</param>
        /// <param name="instalmentValue">Valor mínimo da prestação</param>
        /// <param name="totalAmmount">Valor total da acção executiva</param>
        /// <param name="firstInstallmentAmmout">Valor da primeira prestação</param>
        /// <param name="lastInstallmentAmmout">Valor da última prestação</param>
        public void UpdateInstalmentsWithInstalmentValue(List<KLPaymentDetail> instalment, decimal totalAmmount, decimal? firstInstallmentAmmout, decimal? lastInstallmentAmmout, decimal? instalmentValue)
        {
            // Works on the list passed in and on totalAmmount, not on this object's Instalments or
            // Amount. Nothing happens when instalmentValue is null or not positive.
            if (instalmentValue != null && instalmentValue > 0)
            {
                decimal instalmentsAmmout = 0m;

                #region CalculateInstalmentsAmmout
                // Fixed first and last amounts are counted as already allocated before any middle
                // instalment is filled.
                if (firstInstallmentAmmout != null && firstInstallmentAmmout > 0)
                {
                    instalmentsAmmout += (decimal)firstInstallmentAmmout;
                }
                if (lastInstallmentAmmout != null && lastInstallmentAmmout > 0)
                {
                    instalmentsAmmout += (decimal)lastInstallmentAmmout;
                }
                for (int currentInstalment = 0; currentInstalment <= instalment.Count - 1; currentInstalment++)
                {
                    // Entries holding a fixed first or last amount are skipped, so their current
                    // Value is left as it is.
                    if (currentInstalment == 0 && firstInstallmentAmmout != null && firstInstallmentAmmout > 0)
                    {
                        continue;
                    }

                    if ((currentInstalment == instalment.Count - 1) && lastInstallmentAmmout != null && lastInstallmentAmmout > 0)
                    {
                        continue;
                    }

                    if (instalmentsAmmout <= totalAmmount)
                    {
                        // Example: total 100, first 10, last 10, value 30, five entries: the
                        // running sum starts at 20. Index 1 gets 30 and index 2 gets 30 (sum 80).
                        // Index 3 gets only the remaining 20. From then on, any further middle
                        // entry gets 0.
                        if ((totalAmmount - instalmentsAmmout) > instalmentValue)
                        {
                            instalment[currentInstalment].Value = instalmentValue.Value;
                        }
                        else
                        {
                            instalment[currentInstalment].Value = totalAmmount - instalmentsAmmout;
                        }

                        instalmentsAmmout += instalment[currentInstalment].Value;
                    }
                    else
                    {
                        // Reached only when the fixed amounts alone already exceed the total;
                        // every middle entry is zeroed.
                        instalment[currentInstalment].Value = (decimal)0;
                    }
                }

                // Removes every entry whose Value is 0, including skipped first or last entries
                // whose stored value is 0.
                instalment.RemoveAll(item => item.Value == 0);
                #endregion
            }
        }

        /// <summary>
        /// OK means values were recalculated or nothing needed changing; IsPaid comes from growing
        /// a paid-off process; LowerValue and HigherValue come from updateInstalmentValue.
        /// </summary>
        public enum EnumCalcInstalmentsReturn
        {
            OK,
            IsPaid,
            LowerValue,
            HigherValue
        }

    }

    /// <summary>
    /// Coleção de Processos de Pagamento
    /// </summary>
    public class KLPaymentCollection : List<KLPayment>
    {
    }
}
