/*
 * Carries three pairs of integers, each pairing an earlier value with its new counterpart, with no
 * logic of its own.
 */
namespace DataEntityThier
{
    public class StoreAccImp
    {
        public int EsercizioPrec { get; set; }
        public int EsercizioNew { get; set; }

        public int IdMovimentoOld { get; set; }
        public int IdMovimentoNew { get; set; }

        public int IdDettMovimentoOld { get; set; }
        public int IdDettMovimentoNew { get; set; }
    }
}
