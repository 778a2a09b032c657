-- TRS report database. Offer types: 1 IPO, 3 OFS. Revision 0 of an application is its initial bid.
DROP TABLE IF EXISTS bids, revisions, applications, clients, offers, groups;

CREATE TABLE groups (sGroupId text PRIMARY KEY, sGroupName text NOT NULL);

-- A walk-in client is one that came to the branch without being registered there.
CREATE TABLE clients (
    sGroupId text REFERENCES groups, sUserId text, bWalkin boolean NOT NULL DEFAULT false, sUserName text NOT NULL,
    sPAN text, sAddress text, sEmail text, sDPId text, sBeneficiaryId text, sUCCCode text,
    PRIMARY KEY (sGroupId, sUserId));

CREATE TABLE offers (sIPOCode text PRIMARY KEY, nOfferType int NOT NULL, sIPOName text NOT NULL, nFaceValueRs numeric(10, 2), sExchangeName text);

CREATE TABLE applications (
    nApplicationNo int PRIMARY KEY, sGroupId text, sUserId text, sIPOCode text NOT NULL REFERENCES offers,
    sAppCategoryDesc text, sBidType text, sPaymentMode text NOT NULL, sBankName text, sCityDesc text,
    sASBABranchName text, sASBAAccountNumber text, sChequeNo text, sPGRefNo text,
    FOREIGN KEY (sGroupId, sUserId) REFERENCES clients);

CREATE TABLE revisions (
    nApplicationNo int REFERENCES applications, nRevisionNo int, dDate date NOT NULL, nMarginAmount numeric(14, 2),
    PRIMARY KEY (nApplicationNo, nRevisionNo));

CREATE TABLE bids (
    nApplicationNo int, nRevisionNo int, sBidId text, nQuantity int NOT NULL, nPrice numeric(10, 2) NOT NULL, sErrorCode text,
    PRIMARY KEY (nApplicationNo, nRevisionNo, sBidId), FOREIGN KEY (nApplicationNo, nRevisionNo) REFERENCES revisions);
