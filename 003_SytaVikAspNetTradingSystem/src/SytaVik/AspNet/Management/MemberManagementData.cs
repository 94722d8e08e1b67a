/*
 * Holds the two settings MemberManagement persists: the virtual data directory, defaulting to the
 * MemberManagement folder under ~/App_Data/TradingCenter2010, and an e-mail activation flag that
 * defaults to true.
 */
using System;
using SytaVik.AspNet;
using SytaVik.AspNet.TradingSystem;

namespace SytaVik.AspNet.Management
{
    public sealed class MemberManagementData
    {
        public string DataDirectory;
        public bool RequireRegistrationEmailActivation;

        public MemberManagementData()
        {
            this.DataDirectory = "~/App_Data/TradingCenter2010/".Left("~/App_Data/TradingCenter2010/".LastIndexOf("/")) + "/MemberManagement/" ;
            this.RequireRegistrationEmailActivation = true;
        }
    }
}
