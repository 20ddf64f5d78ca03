/*
 * Holds a potential customer tied to an entity. It has a probability, an advertising flag and
 * notes, and once converted, the customer attribute id, the converting user and the conversion
 * date. The constructor sets the ids to -1 and Probability to 1. ConvertedOnDate is not set there
 * and so holds DateTime.MinValue.
 */
using System;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityCustomerPotencial
    {
        public int IDAttributeCustomerPotential
        {
            get;
            set;
        }

        public int IDEntity
        {
            get;
            set;
        }

        public int Probability
        {
            get;
            set;
        }

        public bool Advertising
        {
            get;
            set;
        }

        public string Notes
        {
            get;
            set;
        }

        public int IDAttributeCustomer
        {
            get;
            set;
        }

        public DateTime ConvertedOnDate
        {
            get;
            set;
        }

        public int ConvertedByUser
        {
            get;
            set;
        }

        public EntityCustomerPotencial()
        {
            IDAttributeCustomerPotential = -1;
            IDEntity = -1;
            Probability = 1;
            Advertising = false;
            Notes = string.Empty;
            IDAttributeCustomer = -1;
            ConvertedByUser = -1;
        }
    }
}
