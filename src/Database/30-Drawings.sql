-- Drawings, their views and shapes (IXVOTEC.OIMS.Base: OIMSDrawing, ViewBase, OIMSShapeBase),
-- the fault attribute table, and the shift names (OIMSAPI.GetWorkClassList).
CREATE TABLE Drawing (
    DrawingID INT IDENTITY(1,1) PRIMARY KEY,
    WKFaceID NVARCHAR(50) NOT NULL,
    DrawingType INT NOT NULL,
    RcdTime DATETIME NULL
);

CREATE TABLE DrawingView (
    DrawingID INT NOT NULL,
    ViewType INT NOT NULL,
    MinX FLOAT NOT NULL,
    MinY FLOAT NOT NULL,
    MaxX FLOAT NOT NULL,
    MaxY FLOAT NOT NULL,
    ViewAngle FLOAT NOT NULL,
    PreView IMAGE NULL,
    RcdTime DATETIME NULL,
    PRIMARY KEY (DrawingID, ViewType)
);

CREATE TABLE Shape (
    ObjID INT IDENTITY(1,1) PRIMARY KEY,
    DrawingID INT NOT NULL,
    ApplyType INT NOT NULL,
    ShapeType INT NOT NULL,
    GeoName NVARCHAR(100) NULL,
    Geometry IMAGE NULL,
    RcdTime DATETIME NULL
);

CREATE TABLE enumSpatialRelationTable (
    DrawingID INT NOT NULL,
    ObjectID INT NOT NULL,
    DisToCut FLOAT NULL,
    PRIMARY KEY (DrawingID, ObjectID)
);

-- FaceType NULL: the shift applies to every work-face type.
CREATE TABLE WorkClass (
    ClassID INT NOT NULL,
    ClassName NVARCHAR(20) NOT NULL,
    FaceType INT NULL
);

INSERT INTO WorkClass (ClassID, ClassName, FaceType) VALUES (1, '早班', NULL);
INSERT INTO WorkClass (ClassID, ClassName, FaceType) VALUES (2, '中班', NULL);
INSERT INTO WorkClass (ClassID, ClassName, FaceType) VALUES (3, '夜班', NULL);
