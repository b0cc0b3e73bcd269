/*
 * Keeps a saved list of purchase transactions, each holding its id, item id and a timestamp
 * string. AddTransaction sets the timestamp to the current time and first creates the list if it
 * is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransactionInfo {
    public string id;
    public string itemid;
    public string time;

    public TransactionInfo(string id, string itemid) {
        this.id = id;
        this.itemid = itemid;
    }
}

public class PayInfo : BaseSaveInfo {
    public List<TransactionInfo> transactions;

    public override void InitDefault() {
        transactions = new List<TransactionInfo>();
    }

    public void AddTransaction(string transId, string itemId) {
        TransactionInfo temp = new TransactionInfo(transId, itemId);
        // The constructor leaves time unset; it is filled in only here.
        temp.time = TimeUtils.GetDateTimeStr();
        if (transactions == null) {
            transactions = new List<TransactionInfo>();
        }
        transactions.Add(temp);
    }
}
